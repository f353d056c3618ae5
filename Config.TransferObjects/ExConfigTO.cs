/*
 * Holds one panel configuration as a serializable tree: scalar header fields, one object each for
 * general, daylight saving and extinguishing settings, and lists of passcodes, points, inputs,
 * outputs, RSI units, sounders and zones. Every child object and list is created with the
 * instance, so none is null on a new config. The list properties have getters only, so
 * XmlSerializer fills them by adding to the existing lists, and the XmlArray and XmlArrayItem
 * attributes name their elements. Clear empties the lists and each sounder's zone operations, but
 * leaves scalar fields and the three settings objects unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExConfig))]
	public class ExConfigTO
	{
		private int config_id;
		private int node_id;
		/// <summary>
		/// These defaults hold until set: the timestamp is 1 Jan 2000, the version is a fixed
		/// string, and the program is empty rather than null.
		/// </summary>
		private DateTime timestamp = new DateTime(2000, 1, 1);
		private String version_retrieved_by = "1.0.0.0";
		private byte product_code;
		private String program = "";
		private ushort config_checksum;

		private ExGeneralSettingsTO general_settings = new ExGeneralSettingsTO();
		private ExDaylightSavingTO daylight_saving = new ExDaylightSavingTO();
		private List<ExPasscodeTO> passcodes = new List<ExPasscodeTO>();
		private ExExtinguishingTO extinguishing = new ExExtinguishingTO();
		private List<ExPointTO> points = new List<ExPointTO>();
		private List<ExInputTO> inputs = new List<ExInputTO>();
		private List<ExOutputTO> outputs = new List<ExOutputTO>();
		private List<ExRSIUnitTO> rsi_units = new List<ExRSIUnitTO>();
		private List<ExSounderTO> sounders = new List<ExSounderTO>();
		private List<ExZoneTO> zones = new List<ExZoneTO>();
		
		public int ConfigId
		{
			get { return this.config_id; }
			set { this.config_id = value; }
		}

		public int NodeId
		{
			get { return this.node_id; }
			set { this.node_id = value; }
		}

		public DateTime Timestamp
		{
			get { return this.timestamp; }
			set { this.timestamp = value; }
		}

		public String VersionRetrievedBy
		{
			get { return this.version_retrieved_by; }
			set { this.version_retrieved_by = value; }
		}

		public byte ProductCode
		{
			get { return this.product_code; }
			set { this.product_code = value; }
		}

		public String Program
		{
			get { return this.program; }
			set { this.program = value; }
		}

		public ushort ConfigChecksum
		{
			get { return this.config_checksum; }
			set { this.config_checksum = value; }
		}

		/// <summary>
		/// Type pins the element to exactly ExGeneralSettingsTO when the XML is read and written.
		/// </summary>
		[XmlElement(Type = typeof(ExGeneralSettingsTO))]
		public ExGeneralSettingsTO GeneralSettings
		{
			get { return this.general_settings; }
			set { this.general_settings = value; }
		}

		[XmlElement(Type = typeof(ExDaylightSavingTO))]
		public ExDaylightSavingTO DaylightSaving
		{
			get { return this.daylight_saving; }
			set { this.daylight_saving = value; }
		}

		/// <summary>
		/// There is no setter, so callers and the serializer change the list's contents and never
		/// swap the list itself.
		/// </summary>
		[XmlArray("Passcodes")]
		[XmlArrayItem("Passcode", typeof(ExPasscodeTO))]
		public List<ExPasscodeTO> Passcodes
		{
			get { return this.passcodes; }
		}

		[XmlElement(Type = typeof(ExExtinguishingTO))]
		public ExExtinguishingTO Extinguishing
		{
			get { return this.extinguishing; }
			set { this.extinguishing = value; }
		}

		[XmlArray("Points")]
		[XmlArrayItem("Point", typeof(ExPointTO))]
		public List<ExPointTO> Points
		{
			get { return this.points; }
		}

		[XmlArray("Inputs")]
		[XmlArrayItem("Input", typeof(ExInputTO))]
		public List<ExInputTO> Inputs
		{
			get { return this.inputs; }
		}

		[XmlArray("Outputs")]
		[XmlArrayItem("Output", typeof(ExOutputTO))]
		public List<ExOutputTO> Outputs
		{
			get { return this.outputs; }
		}

		[XmlArray("RSIUnits")]
		[XmlArrayItem("RSIUnit", typeof(ExRSIUnitTO))]
		public List<ExRSIUnitTO> RSIUnits
		{
			get { return this.rsi_units; }
		}

		[XmlArray("Sounders")]
		[XmlArrayItem("Sounder", typeof(ExSounderTO))]
		public List<ExSounderTO> Sounders
		{
			get { return this.sounders; }
		}

		[XmlArray("Zones")]
		[XmlArrayItem("Zone", typeof(ExZoneTO))]
		public List<ExZoneTO> Zones
		{
			get { return this.zones; }
		}

		/// <summary>
		/// The lists are emptied in place, so any reference taken earlier from a list property sees
		/// it go empty.
		/// </summary>
		public void Clear()
		{
			this.passcodes.Clear();
			this.zones.Clear();
			this.points.Clear();
			this.inputs.Clear();
			this.outputs.Clear();
			this.rsi_units.Clear();

			// Each sounder's own zone operation list is emptied before the sounder list is
			// cleared, so code still holding a sounder sees it with no zone operations.
			foreach (ExSounderTO sounder in this.sounders)
			{
				sounder.ZoneOperation.Clear();
			}

			this.sounders.Clear();
		}
	} // End of class
} // End of namespace
