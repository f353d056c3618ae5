/*
 * Stores one passcode entry with its own identifier, the identifier of its configuration and an
 * access level byte. The code is an int, so leading zeros in an entered code are not kept.
 */
namespace Config.Domain
{
    public class ExPasscode
    {
        private int id;
        private int config_id;
        private int code;
        private byte level;

        public int PasscodeId
        {
            set { id = value; }
            get { return id; }
        }
        public int ConfigId
        {
            set { config_id = value; }
            get { return config_id; }
        }
        public int Passcode
        {
            set { code = value; }
            get { return code; }
        }
        public byte Level
        {
            set { level = value; }
            get { return level; }
        }
    }
}
