using System.Configuration;

namespace TORBENIX.Basics
{
    // Base of the program's preference classes: their sections live in the program's configuration file
    public class Preferences
    {
        /// <summary>
        /// Every instance opens its own copy of the file, so it does not see values saved later by
        /// other instances.
        /// </summary>
        protected Configuration Configuration;

        public Preferences()
        {
            // None opens the executable's own configuration file, shared by all users, not a
            // per-user file.
            Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        // Returns the named section of the configuration, adding it with its defaults when it is missing
        protected T GetSection<T>(string name) where T : ConfigurationSection, new()
        {
            // The cast yields null also when the section exists with another type; in that case a
            // fresh section is added.
            T section = Configuration.GetSection(name) as T;
            if (section == null)
            {
                section = new T();
                Configuration.Sections.Add(name, section);
            }
            return section;
        }

        // Writes the preferences into the configuration file
        public void Save()
        {
            // Modified writes only the values changed since the file was opened.
            Configuration.Save(ConfigurationSaveMode.Modified);
        }
    }
}
