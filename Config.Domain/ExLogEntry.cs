/*
 * Turns the raw numeric codes of a logged event into localised display text, and holds the raw
 * fields of one log entry. Each enum gives the codes for one kind of value, and each matching
 * string array holds resource keys in code order. The three static Build methods first check the
 * code against its enum's bound, then pick a key from the matching array, then fetch that key's
 * text through a ResourceManager. A code that fails the check gets the out-of-range text followed
 * by the code. The instance half is a set of plain fields with get/set properties, and the Build
 * methods never read them.
 */
using System;
using System.Text;
using System.Resources;

namespace Config.Domain
{
    /// <summary>
    /// One event log entry, plus static helpers that turn raw source, input and state codes into
    /// localised text. Each text table is indexed by the matching enum value, so table order must
    /// follow enum order exactly.
    /// </summary>
    public class ExLogEntry
    {
        /// <summary>
        /// Source codes 0x00 to 0x0F. MAX_EVENT_SOURCES follows as 0x10 and is the upper bound for
        /// range checks.
        /// </summary>
        public enum TEventSource
        {
            /// <summary>
            /// Both Build methods switch on these exact values. A new source placed before
            /// MAX_EVENT_SOURCES without its own cases gets empty text from BuildEventSourceString.
            /// BuildEventInputString sends it to the default case, which flags it as out of range.
            /// </summary>
            source_CTL_PANEL = 0x00,
            /// <summary>
            /// RSI1 to RSI7 must stay consecutive. BuildEventSourceString numbers them by
            /// subtracting source_RSI1, so 0x01 to 0x07 become 1 to 7.
            /// </summary>
            source_RSI1 = 0x01,
            source_RSI2 = 0x02,
            source_RSI3 = 0x03,
            source_RSI4 = 0x04,
            source_RSI5 = 0x05,
            source_RSI6 = 0x06,
            source_RSI7 = 0x07,
            /// <summary>
            /// USER1 to USER4 are numbered the same way, by subtracting source_USER1 (0x08), so
            /// they become 1 to 4.
            /// </summary>
            source_USER1 = 0x08,
            source_USER2 = 0x09,
            source_USER3 = 0x0A,
            source_USER4 = 0x0B,
            /// <summary>
            /// Engineer, unknown user and level 1 function each get a fixed label with no number.
            /// Their input addresses are still read with the user circuit tables.
            /// </summary>
            source_ENGINEER = 0x0C,
	        source_UNKNOWN_USER	= 0x0D,
            source_PSU = 0x0E,
            source_LEVEL1_FUNC = 0x0F,
            MAX_EVENT_SOURCES,
        }

        /// <summary>
        /// Codes 0x00 to 0x1E are positions in PANEL_INPUT_STRING. input_TOTAL_PANEL_IPS is only
        /// the bound that BuildEventInputString checks, so a new input goes just before it, with
        /// its key at the same position in the table.
        /// </summary>
        public enum TPanelInputs
        {
            input_SND1_WIRING = 0x00,
            input_SND2_WIRING = 0x01,
            input_SND3_WIRING = 0x02,
            input_SYS_VOLTS = 0x03,
            input_AUX_MON = 0x04,
            input_SW_AUX_MON = 0x05,
            input_ACT_MON = 0x06,
            input_20V_MON = 0x07,
            input_EARTH_MON = 0x08,
            input_ZONE1 = 0x09,
            input_ZONE2 = 0x0A,
            input_ZONE3 = 0x0B,
            input_PROG_IP1 = 0x0C,
            input_PROG_IP2 = 0x0D,
            input_PROG_IP3 = 0x0E,
            input_PROG_IP4 = 0x0F,
            input_FLOW = 0x10,
            input_VALVE = 0x11,
            input_PRESSURE = 0x12,
            input_ABORT = 0x13,
            input_HOLD = 0x14,
            input_MAN_TRIG = 0x15,
            input_MODE = 0x16,
            input_MUX_CCT4 = 0x17,
            input_MUX_CCT5 = 0x18,
            input_KEYSW1 = 0x19,
            input_KEYSW2 = 0x1A,
            input_MENU_MODE = 0x1B,
            input_CLOCK = 0x1C,
            input_EVAC_KEY = 0x1D,
            input_CPU = 0x1E,
            input_TOTAL_PANEL_IPS = 0x1F,
        }

        /// <summary>
        /// All seven RSI sources share these codes. rsi_MAX_INPUTS (6) is both the range bound and
        /// the length of RSI_INPUT_STRING.
        /// </summary>
        public enum TRsiInputs
        {
            rsi_in_IN1 = 0x00,
            rsi_in_IN2 = 0x01,
            rsi_in_KYSW = 0x02,
            rsi_in_MAN_TRIG = 0x03,
            rsi_in_CPU = 0x04,
            rsi_in_COMMS = 0x05,
            rsi_MAX_INPUTS = 0x06,
        }

        /// <summary>
        /// Codes start at 0x0A, which is where USER_INPUT_STRING begins. Codes 0x00 to 0x09 on
        /// user-type sources index DISABLED_LIST_TEXT instead. MAX_USER_CCTS is 0x0F.
        /// </summary>
        public enum TUserCircuits
        {
            /// <summary>
            /// BuildEventInputString subtracts this 0x0A base to index USER_INPUT_STRING. The five
            /// codes must stay consecutive and in the same order as that table's keys.
            /// </summary>
            user_cct_CTL_KEY = 0x0A,
            user_cct_MAN_TRIG_KEY = 0x0B,
            user_cct_MUTE_KEY = 0x0C,
            user_cct_EVENT_LOG = 0x0D,
            user_cct_TIME_DATE = 0x0E,
            MAX_USER_CCTS,
        }

        /// <summary>
        /// psu_input_TOTAL_PSU_IPS (4) bounds PSU addresses and equals the length of
        /// PSU_INPUT_STRING.
        /// </summary>
        public enum TPsuInputs
        {
            psu_input_MAINS = 0x00,
            psu_input_COMMS = 0x01,
            psu_input_CHARGER = 0x02,
            psu_input_BATTERY = 0x03,
            psu_input_TOTAL_PSU_IPS = 0x04,
        }

        /// <summary>
        /// Groups the sixteen event sources into seven kinds of label. The values count from 0 and
        /// are cast to byte to index SOURCE_TYPE_TEXT, so s_type_USER (3) selects Str_User.
        /// </summary>
        public enum TSourceTypes
        {
            s_type_PANEL = 0,
            s_type_RSI,
            s_type_ENG,
            s_type_USER,
            s_type_UNKNOWN,
            s_type_PSU,
            s_type_LV1_FUNC,
            MAX_SOURCE_TYPES,
        }

        /// <summary>
        /// Indexed by TSourceTypes; it must have one entry per value below MAX_SOURCE_TYPES, seven
        /// in all.
        /// </summary>
        public static String[] SOURCE_TYPE_TEXT =
        {
            "Str_Control_Panel",
            "Str_Rsi_Dash",
            "Str_Engineer",
            "Str_User",
            "Str_User_Unknown",
            "Str_Power_Supply",
            "Str_Level1_Function"
        };

        /// <summary>
        /// Values count up from 0, and the //10 style marks show the position, which is the index
        /// into VISIBLE_STATE_STRING. Add new states only just before MAX_VISIBLE_STATES and add
        /// their text at the same position.
        /// </summary>
        public enum TVisibleState
        {
            vs_NOT_IN_USE = 0,
            /// <summary>
            /// A resource key need not match its state name: vs_NORMAL shows Str_Back_To_Normal and
            /// vs_AUTO_MODE shows Str_Manual_And_Auto_Mode. When changing text, find it by position
            /// in VISIBLE_STATE_STRING, not by name.
            /// </summary>
            vs_NORMAL,
            vs_QUALIFYING_SAMPLES,
            vs_DEVICE_MISSING,
            vs_NEW_DEVICE,
            vs_CORRUPT_DATA,
            vs_DOUBLE_ADDRESS,
            vs_TYPE_CHANGE,
            vs_DEVICE_DIRTY,
            vs_CALIBRATION_FAIL,
            vs_MODE_FAIL, //10
            vs_NOT_COMMISSIONED,
            vs_OPEN_CIRCUIT,
            vs_SHORT_CIRCUIT,
            vs_DEVICE_FAULT,
            vs_TOO_HIGH,
            vs_TOO_LOW,
            vs_RECORD,
            vs_ALARM_1,
            vs_ALARM_2,
            vs_ALARM_3, //20
            vs_FAIL_TO_OPEN,
            vs_FAIL_TO_CLOSE,
            vs_GROUP_DISABLE,
            vs_SPECIAL_SENSITIVITY,
            vs_SILENCE,
            vs_RESOUND,
            vs_MUTE,
            vs_RESET,
            vs_ACKNOWLEDGE,
            vs_PRE_ALARM,	//30
            vs_SECURITY_ALERT,
            vs_FIRE_EVACUATE,
            vs_FIRE_ALARM,
            vs_FIRE_TEST,
            vs_SERVICE_REQD,
            vs_PROGRAM_FAIL,
            vs_CONFIG_FAIL,
            vs_DISPLAY_FAIL,
            vs_INTERRUPT,
            vs_ACCESS_LEVEL,//40
            vs_CPU_RESET,
            vs_LOG_ERASED,
            vs_KEYLOCK,
            vs_SOUNDER_MISSING,
            vs_SOUNDER_FAULT,
            vs_SUPPLY_FAULT,
            vs_INPUT_FAULT,
            vs_NETWORK_EVENT,
            vs_NETWORK_LOST,
            vs_NETWORK_FIRE,//50
            vs_NODE_MISSING,
            vs_RTC_FAULT,
            vs_CONTROL,
            vs_INITIALISING,
            vs_CALIBRATING,//55
            vs_FT_NETWORK_MONITOR_FAULT,
            vs_LED_TEST,
            vs_SUPERVISORY_ALARM,
            /// <summary>
            /// vs_SPARE_2 (59) and vs_SPARE_3 (60) hold their positions. Removing either would
            /// shift every later value, and its table position, down by one.
            /// </summary>
            vs_SPARE_2,
            vs_SPARE_3,//60
            vs_EARTH_FAULT,
            vs_MCP_ALARM,
            vs_FLOW_DETECT,
            vs_ABORTED,
            vs_HELD,//65
            vs_MAN_TRIG,
            vs_MAN_MODE,
            vs_AUTO_MODE,
            vs_VALVE_OPEN,
            vs_VALVE_STUCK,//70
            vs_VALVE_CLOSED,
            vs_PRESSURE_LOW,
            vs_FIRE_TEST_MCP,
            vs_EXT_FAULT,
            vs_START_EXTRACT,//75
            vs_FORCE_EXTRACT,
            vs_HIGH_Z,
            vs_GEN_FAULT,
            vs_EXT_ACCESS_OFF,
            vs_ENABLE,//80
            vs_DISABLE,
            vs_WTCHDOG_RESET,
            vs_GAS_RESET,
            vs_DISABLE_GAS,
            vs_DISABLE_ALL_ZONES,//85
            vs_DISABLE_AUTO_ZONES,
            /// <summary>
            /// Its value, 87, is both the bound that BuildEventStateString compares against and the
            /// count that VISIBLE_STATE_STRING.Length must equal.
            /// </summary>
            MAX_VISIBLE_STATES
        };

        /// <summary>
        /// Must have exactly MAX_VISIBLE_STATES (87) entries in enum order. Both spare states show
        /// "Str_Spare".
        /// </summary>
        public static String[] VISIBLE_STATE_STRING =
        {
            "Str_Not_In_Use",
            "Str_Back_To_Normal",
            "Str_Qualifying_Samples",
            "Str_Device_Missing",
            "Str_New_Device",
            "Str_Corrupt_Data",
            "Str_Double_Address",
            "Str_Type_Change",
            "Str_Device_Dirty",
            "Str_Calibration_Fail",
            "Str_Mode_Fail",
            "Str_Not_Commissioned",
            "Str_Open_Circuit",
            "Str_Short_Circuit",
            "Str_Device_Fault",
            "Str_Too_High",
            "Str_Too_Low",
            "Str_Record",
            "Str_Alarm1",
            "Str_Alarm2",
            "Str_Alarm3",
            "Str_Fail_To_Open",
            "Str_Fail_To_Close",
            "Str_Group_Disable",
            "Str_Special_Sensitivity",
            "Str_Silence",
            "Str_Resound",
            "Str_Mute",
            "Str_Reset",
            "Str_Acknowledge",
            "Str_Pre_Alarm",
            "Str_Security_Alert",
            "Str_Fire_Evacuate",
            "Str_Fire_Alarm",
            "Str_Fire_Test",
            "Str_Service_Reqd",
            "Str_Program_Fail",
            "Str_Config_Fail",
            "Str_Display_Fail",
            "Str_Interrupt",
            "Str_Access_Level2",
            "Str_Cpu_Reset",
            "Str_Log_Erased",
            "Str_Keylock",
            "Str_Sounder_Missing",
            "Str_Sounder_Fault",
            "Str_Supply_Fault",
            "Str_Input_Fault",
            "Str_Network_Event",
            "Str_Network_Lost",
            "Str_Network_Fire",
            "Str_Next_Node_Lost",
            "Str_Rtc_Fault",
            "Str_Control",
            "Str_Initialising",
            "Str_Calibrating",
            "Str_FT_Network_Monitor_Fault",
            "Str_Led_Test",
            "Str_Supervisory_Alarm",
            "Str_Spare",
            "Str_Spare",
            "Str_Earth_Fault",
            "Str_Mcp_Fire",
            "Str_Flow_Detected",
            "Str_Abort_Release",
            "Str_Hold_Asserted",
            "Str_Manual_Trigger",
            "Str_Manual_Mode",
            "Str_Manual_And_Auto_Mode",
            "Str_Valve_Open",
            "Str_Valve_Stuck",
            "Str_Valve_Closed",
            "Str_Pressure_Low",
            "Str_Mcp_Fire_Test",
            "Str_External_Fault",
            "Str_Start_Extract",
            "Str_Manual_Extract",
            "Str_High_Impedance",
            "Str_Fault",
            "Str_Access_Level1",
            "Str_Enabled",
            "Str_Disabled",
            "Str_Watchdog_Reset",
            "Str_Gas_Only_Reset",
            "Str_Gas_Disabled",
            "Str_Disable_All_Zones",
            "Str_Disable_Auto_Zones"
        };


        /// <summary>
        /// Indexed by TPanelInputs: 31 entries for codes 0x00 to 0x1E. input_TOTAL_PANEL_IPS (0x1F)
        /// is the bound and has no text.
        /// </summary>
        public static String[] PANEL_INPUT_STRING =
        {
            "Str_Sounder1_Wiring",
            "Str_Sounder2_Wiring",
            "Str_Sounder3_Wiring",
            "Str_System_Voltage",
            "Str_Auxillary_Supply",
            "Str_Switched_Aux_Supply",
            "Str_Actuator_Circuit",
            "Str_Internal_20v_Supply",
            "Str_Earth_Fault",
            "Str_Detection_Zone1",
            "Str_Detection_Zone2",
            "Str_Detection_Zone3",
            "Str_Programmable_Input1",
            "Str_Programmable_Input2",
            "Str_Programmable_Input3",
            "Str_Programmable_Input4",
            "Str_Flow_Monitor_Input",
            "Str_Valve_Monitor_Input",
            "Str_Pressure_Monitor",
            "Str_Abort_Input",
            "Str_Hold_Input",
            "Str_Manual_Trigger_Input",
            "Str_Mode_Select_Input",
            "Str_PCB_Circuit_Mux4",
            "Str_PCB_Circuit_Mux5",
            "Str_Keyswitch1",
            "Str_Keyswitch2",
            "Str_Level2_Menu",
            "Str_Clock_Event",
            "Str_Sound_Alarms_Key",
            "Str_Central_Processor"
        };

        /// <summary>
        /// Used for user-type input codes below 0x0A: ten entries, one for each code 0 to 9.
        /// </summary>
        public static String[] DISABLED_LIST_TEXT =
        {
            "Str_Zone1",
            "Str_Zone2",
            "Str_Zone3",
            "Str_Man_Release",
            "Str_Extinguish",
            "Str_Sounder1",
            "Str_Sounder2",
            "Str_Fault_Relay",
            "Str_Fire_Relay",
            "Str_Prog_Relays"
        };

        /// <summary>
        /// Indexed by user circuit code minus 0x0A. For example, 0x0D (event log) gives index 3.
        /// </summary>
        public static String[] USER_INPUT_STRING =
        {
            "Str_Control_Key",
            "Str_Man_Release_Button",
            "Str_Mute_Key",
            "Str_Event_Log",
            "Str_Time_Date"
        };

        /// <summary>
        /// Indexed directly by TRsiInputs codes 0 to 5; for example, address 5 (rsi_in_COMMS) gives
        /// Str_Comms_Link.
        /// </summary>
        public static String[] RSI_INPUT_STRING =
        {
            "Str_Input1",
            "Str_Input2",
            "Str_Key_Switch",
            "Str_Man_Trigger",
            "Str_CPU",
            "Str_Comms_Link"
        };

        /// <summary>
        /// Indexed directly by TPsuInputs codes 0 to 3; for example, address 3 (psu_input_BATTERY)
        /// gives Str_Battery.
        /// </summary>
        public static String[] PSU_INPUT_STRING =
        {
            "Str_Mains_Supply",
            "Str_Psu_Communications",
            "Str_Charger",
            "Str_Battery"
        };

        /// <summary>
        /// The same 0x0A boundary that user_cct_CTL_KEY marks in BuildEventInputString.
        /// </summary>
        const byte MAX_INDIVIDUAL_PANEL_DISABLES = 0x0A;


       /// <summary>
       /// Returns localised text for a source. A code at or above MAX_EVENT_SOURCES gives the
       /// out-of-range text padded to 16 characters, followed by the code.
       /// </summary>
       public static string BuildEventSourceString(TEventSource source)
       {
           ResourceManager rm;
           string strSource = "";

           // A new ResourceManager is built on every call; text comes from the current UI culture.
           rm = new ResourceManager("Config.Domain.Resources.ExLogEntry", typeof(ExLogEntry).Assembly);

           // Enum comparison uses the underlying value, so 0x10 and any larger cast value take
           // this branch. ToString on a value with no enum name gives decimal digits, so 0x11
           // prints as 017, while 0x10 prints its name MAX_EVENT_SOURCES, which padding leaves
           // unchanged. A negative value passes this check, matches no case and returns an empty
           // string.
           if (source >= TEventSource.MAX_EVENT_SOURCES)
           {
               //Out of range event source
               strSource = rm.GetString("Str_Out_Of_Range").PadRight(16, ' ') + source.ToString().PadLeft(3, '0');
           }
           else
           {
               strSource = "";

               // main event business here
               switch (source)
               {
                   // Each case takes a resource key from SOURCE_TYPE_TEXT, using a TSourceTypes
                   // value cast to byte as the index, then asks rm for that key's text in the
                   // current culture.
                   case TEventSource.source_CTL_PANEL:
                       {
                           strSource += rm.GetString(ExLogEntry.SOURCE_TYPE_TEXT[(byte)TSourceTypes.s_type_PANEL]);
                           break;
                       }
                   case TEventSource.source_RSI1:
                   case TEventSource.source_RSI2:
                   case TEventSource.source_RSI3:
                   case TEventSource.source_RSI4:
                   case TEventSource.source_RSI5:
                   case TEventSource.source_RSI6:
                   case TEventSource.source_RSI7:
                       {
                           // Numbered sources append a 1-based number after the trimmed label. For
                           // example, source_RSI3 (0x03) gives 3 - 1 + 1 = 3; source_USER2 (0x09)
                           // gives 9 - 8 + 1 = 2.
                           strSource += (rm.GetString(ExLogEntry.SOURCE_TYPE_TEXT[(byte)TSourceTypes.s_type_RSI]).TrimEnd(new char[]{' '})
                               + ((byte)source - (byte)TEventSource.source_RSI1 + 1));
                           break;
                       }
                   case TEventSource.source_ENGINEER:
                       {
                           strSource += rm.GetString(ExLogEntry.SOURCE_TYPE_TEXT[(byte)TSourceTypes.s_type_ENG]);
                           break;
                       }
                   case TEventSource.source_USER1:
                   case TEventSource.source_USER2:
                   case TEventSource.source_USER3:
                   case TEventSource.source_USER4:
                       {
                           // The byte subtraction is done in int, and + joins the result to the
                           // trimmed label as decimal text, so the label ends in a single digit
                           // from 1 to 4.
                           strSource += (rm.GetString(ExLogEntry.SOURCE_TYPE_TEXT[(byte)TSourceTypes.s_type_USER]).TrimEnd(new char[]{' '})
                               + ((byte)source - (byte)TEventSource.source_USER1 + 1));
                           break;
                       }
                   case TEventSource.source_UNKNOWN_USER:
                       {
                           strSource += rm.GetString(ExLogEntry.SOURCE_TYPE_TEXT[(byte)TSourceTypes.s_type_UNKNOWN]);
                           break;
                       }
                   case TEventSource.source_PSU:
                       {
                           strSource += rm.GetString(ExLogEntry.SOURCE_TYPE_TEXT[(byte)TSourceTypes.s_type_PSU]);
                           break;
                       }
                   case TEventSource.source_LEVEL1_FUNC:
                       {
                           strSource += rm.GetString(ExLogEntry.SOURCE_TYPE_TEXT[(byte)TSourceTypes.s_type_LV1_FUNC]);
                           break;
                       }
               }
           }

           // The result is empty only when the source is below the bound but matched no case.
           return strSource;
       }

       /// <summary>
       /// Returns localised text for an input address, read according to its source. Every table
       /// index below is guarded by the range check first, so the two switches must cover the same
       /// cases.
       /// </summary>
       public static string BuildEventInputString(TEventSource source, byte address)
        {
            ResourceManager rm;
            string str_input = "";
            // The first switch sets range_error, and that flag alone decides whether the second
            // switch may index a table. This keeps every index below inside its array.
            bool range_error = false;

            // Built before the range check, because both the out-of-range text and the normal text
            // come from the resources.
            rm = new ResourceManager("Config.Domain.Resources.ExLogEntry", typeof(ExLogEntry).Assembly);

            // first work out if address is in range
            switch (source)
            {
                case TEventSource.source_CTL_PANEL:
                    {
                        // address is compared as an int. 0x1E is the last valid panel code, so
                        // 0x1F and up give out-of-range text.
                        if (address >= (int)TPanelInputs.input_TOTAL_PANEL_IPS)
                        {
                            range_error = true;
                        }
                        break;
                    }
                case TEventSource.source_RSI1:
                case TEventSource.source_RSI2:
                case TEventSource.source_RSI3:
                case TEventSource.source_RSI4:
                case TEventSource.source_RSI5:
                case TEventSource.source_RSI6:
                case TEventSource.source_RSI7:
                    {
                        // Valid RSI addresses are 0 to 5, whichever of the seven RSI sources
                        // raised the event.
                        if (address >= (int)TRsiInputs.rsi_MAX_INPUTS)
                        {
                            range_error = true;
                        }
                        break;
                    }
                case TEventSource.source_USER1:
                case TEventSource.source_USER2:
                case TEventSource.source_USER3:
                case TEventSource.source_USER4:
                // Engineer, unknown user and level 1 function share the user circuit range, 0 to
                // 0x0E.
                case TEventSource.source_ENGINEER:
                case TEventSource.source_UNKNOWN_USER:
                case TEventSource.source_LEVEL1_FUNC:
                    {
                        // Addresses 0x0F and up are out of range. Addresses 0x00 to 0x0E are split
                        // later between DISABLED_LIST_TEXT and USER_INPUT_STRING.
                        if (address >= (int)TUserCircuits.MAX_USER_CCTS)
                        {
                            range_error = true;
                        }
                        break;
                    }
                case TEventSource.source_PSU:
                    {
                        // PSU addresses 0 to 3 are valid; address 4 gives the out-of-range text
                        // followed by 004.
                        if (address >= (int)TPsuInputs.psu_input_TOTAL_PSU_IPS)
                        {
                            range_error = true;
                        }
                        break;
                    }
                // A source outside the enum, 0x10 and up, is treated as out of range.
                default:
                    {
                        range_error = true;
                        break;
                    }
            }

            // The out-of-range text shows the raw address in decimal, left-padded to three digits.
            // For example, 0x2A prints as 042, and a byte never needs more than three digits.
            if (range_error)
            {
                //Out of range event input
                str_input = rm.GetString("Str_Out_Of_Range").PadRight(16, ' ') + address.ToString().PadLeft(3, '0');
            }
            else
            {
                switch (source)
                {
                    case TEventSource.source_CTL_PANEL:
                        {
                            // The index cannot run past the table, because address below 0x1F was
                            // checked above. For example, address 0x09 gives Str_Detection_Zone1.
                            str_input = rm.GetString(ExLogEntry.PANEL_INPUT_STRING[address]);
                            break;
                        }
                    case TEventSource.source_RSI1:
                    case TEventSource.source_RSI2:
                    case TEventSource.source_RSI3:
                    case TEventSource.source_RSI4:
                    case TEventSource.source_RSI5:
                    case TEventSource.source_RSI6:
                    case TEventSource.source_RSI7:
                        {
                            // address is 0 to 5 here. Which RSI raised the event does not change
                            // the input text, only the source text.
                            str_input = rm.GetString(ExLogEntry.RSI_INPUT_STRING[address]);
                            break;
                        }
                    case TEventSource.source_USER1:
                    case TEventSource.source_USER2:
                    case TEventSource.source_USER3:
                    case TEventSource.source_USER4:
                    case TEventSource.source_ENGINEER:
                    case TEventSource.source_UNKNOWN_USER:
                    case TEventSource.source_LEVEL1_FUNC:
                        {
                            // Codes 0x0A and up are key or menu circuits; lower codes name the
                            // item in DISABLED_LIST_TEXT.
                            if (address >= (byte)TUserCircuits.user_cct_CTL_KEY)
                            {
                                // For example, address 0x0E gives 14 - 10 = 4, which is
                                // Str_Time_Date. The earlier check keeps this index at 4 or less,
                                // the last position in USER_INPUT_STRING.
                                str_input = rm.GetString(ExLogEntry.USER_INPUT_STRING[address - (byte)TUserCircuits.user_cct_CTL_KEY]);
                            }
                            else
                            {
                                // Here address is 0 to 9, one for one with the ten
                                // DISABLED_LIST_TEXT entries; for example, 0x05 gives
                                // Str_Sounder1.
                                str_input = rm.GetString(ExLogEntry.DISABLED_LIST_TEXT[address]);
                            }
                            break;
                        }
                    case TEventSource.source_PSU:
                        {
                            // address 0 to 3 maps straight onto PSU_INPUT_STRING.
                            str_input = rm.GetString(ExLogEntry.PSU_INPUT_STRING[address]);
                            break;
                        }
                    // Leaves str_input empty. The first switch has already sent every source
                    // without a case to the out-of-range branch.
                    default:
                        {
                            break;
                        }
                }
            }

            return (str_input);
        }

       /// <summary>
       /// Returns localised text for a visible state. States at or above MAX_VISIBLE_STATES get the
       /// padded out-of-range text.
       /// </summary>
       public static string BuildEventStateString(TVisibleState state)
       {
           ResourceManager rm;
           string str_state = "";

           rm = new ResourceManager("Config.Domain.Resources.ExLogEntry", typeof(ExLogEntry).Assembly);

           // The check only guards against values at or above the maximum. The cast to byte below
           // relies on every enum value fitting in a byte.
           if(state < TVisibleState.MAX_VISIBLE_STATES)
           {
            // The index is the state's own value. For example, vs_FIRE_ALARM (33) reads
            // VISIBLE_STATE_STRING[33], which is Str_Fire_Alarm. If the table were shorter than
            // MAX_VISIBLE_STATES, a late state would throw here.
            str_state = rm.GetString(ExLogEntry.VISIBLE_STATE_STRING[(byte)state]);
           }
           else
           {
               //Out of range event state
               str_state = rm.GetString("Str_Out_Of_Range").PadRight(16, ' ') + state.ToString().PadLeft(3, '0');
           }

           // Out-of-range text follows the same pattern as the other two methods. A value with no
           // enum name prints as digits, so 90 becomes 090, while 87 prints its name
           // MAX_VISIBLE_STATES.
           return str_state;
       }

        /// <summary>
        /// Raw entry fields as read from the panel. State holds a TVisibleState code and is not
        /// checked here.
        /// </summary>
        private int entry_id;
        private int log_id;
        /// <summary>
        /// Starts at a fixed default instead of DateTime.MinValue. An entry whose time is never set
        /// still reports that default through Timestamp.
        /// </summary>
        private DateTime timestamp = new DateTime(2000, 1, 1);
        private byte net_address;
        private UInt16 entry_no;
        private byte circuit_no;
        private byte address;
        private byte sub_address;
        private UInt16 zone;
        private byte state;
        private byte measurement;
        /// <summary>
        /// Exposed through the property AV, not a property with a matching name.
        /// </summary>
        private UInt16 analogue_value;




        /// <summary>
        /// Every property below is a plain get/set over its field with no checks, so any value is
        /// stored exactly as given.
        /// </summary>
        public int EntryId
        {
            set { entry_id = value; }
            get { return entry_id; }
        }
        public int LogId
        {
            set { log_id = value; }
            get { return log_id; }
        }
        public byte NetAddress
        {
            set { net_address = value; }
            get { return net_address; }
        }
        public UInt16 EntryNo
        {
            set { entry_no = value; }
            get { return entry_no; }
        }
        public byte CircuitNo
        {
            set { circuit_no = value; }
            get { return circuit_no; }
        }
        /// <summary>
        /// Has the same byte type that BuildEventInputString takes. This class holds no event
        /// source, so the caller must supply one to turn Address into text.
        /// </summary>
        public byte Address
        {
            set { address = value; }
            get { return address; }
        }
        public byte SubAddress
        {
            set { sub_address = value; }
            get { return sub_address; }
        }
        public UInt16 Zone
        {
            set { zone = value; }
            get { return zone; }
        }
        /// <summary>
        /// Cast it to TVisibleState to get text from BuildEventStateString. As a byte it is never
        /// negative, and values 87 to 255 give the out-of-range text.
        /// </summary>
        public byte State
        {
            set { state = value; }
            get { return state; }
        }
        public byte Measurement
        {
            set { measurement = value; }
            get { return measurement; }
        }
        public UInt16 AV
        {
            set { analogue_value = value; }
            get { return analogue_value; }
        }
        public DateTime Timestamp
        {
            set { timestamp = value; }
            get { return timestamp; }
        }

    }
}
