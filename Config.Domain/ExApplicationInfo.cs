/*
 * Holds three settable text values: a name plus the version strings recorded when creating and
 * when last saving. Every field starts null, and no setter checks its input.
 */
namespace Config.Domain
{
    public class ExApplicationInfo
    {
        private string name;
        private string version_created_in;
        private string version_saved_by;

        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        public string VersionCreatedIn
        {
            set { version_created_in = value; }
            get { return version_created_in; }
        }
        public string VersionSavedBy
        {
            set { version_saved_by = value; }
            get { return version_saved_by; }
        }
    }
}
