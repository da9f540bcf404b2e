using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Talrofen.Bvets.SanYingControllerInterface
{
    /// <summary>
    /// Stores and manages the controller settings.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// The directory containing the settings file.
        /// </summary>
        string directory = string.Empty;

        /// <summary>
        /// The name of the XML file containing controller settings.
        /// The name omits the path.
        /// </summary>
        private const string filename = "Talrofen.SanYingControllerInterface.xml";

        /// <summary>
        /// Preference option for power/brake notches
        /// </summary>
        PreferenceOptionEnum preferenceOption = PreferenceOptionEnum.FixedMaxMinNotchesAllocExceed;

        /// <summary>
        /// Save current settings to XML file.
        /// </summary>
        public void SaveToXml()
        {
            // Every failure is swallowed, so a failed save loses the settings silently.
            try
            {
                // Create controller settings directory if not exist.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Save current controller settings.
                var serializer = new XmlSerializer(typeof(Settings));
                // FileMode.Create truncates an existing file before writing.
                using (var stream = new FileStream(Path.Combine(directory, filename), FileMode.Create))
                {
                    serializer.Serialize(stream, this);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Load controller settings from XML file.
        /// </summary>
        /// <param name="directory">Directory to load from.</param>
        public static Settings LoadFromXml(string directory)
        {
            Settings instance;

            // A missing or unreadable file falls back to defaults and never throws.
            try
            {
                var serializer = new XmlSerializer(typeof(Settings));

                using (var stream = new FileStream(Path.Combine(directory, filename), FileMode.Open))
                {
                    instance = (Settings)serializer.Deserialize(stream);
                }
            }
            catch
            {
                instance = new Settings();
            }

            // Set after deserialising because the directory field is not serialised, so SaveToXml
            // writes back to the same place.
            instance.directory = directory;
            return instance;
        }
        /// <summary>
        /// Preference option for power/brake notches
        /// </summary>
        public PreferenceOptionEnum PreferenceOption
        {
            get { return preferenceOption; }
            set { preferenceOption = value; }
        }

		/// <summary>
		/// Each default is [-2, index], meaning axis -2 with key codes 0..5 for buttons 1..6.
		/// </summary>
		private int[] button1 = { -2, 0 };

		private int[] button2 = { -2, 1 };

		private int[] button3 = { -2, 2 };

		private int[] button4 = { -2, 3 };

		private int[] button5 = { -2, 4 };

		private int[] button6 = { -2, 5 };
		public int[] Button1
		{
			get { return button1; }
			set { button1 = value; }
		}

		public int[] Button2
		{
			get { return button2; }
			set { button2 = value; }
		}

		public int[] Button3
		{
			get { return button3; }
			set { button3 = value; }
		}

		public int[] Button4
		{
			get { return button4; }
			set { button4 = value; }
		}


		public int[] Button5
		{
			get { return button5; }
			set { button5 = value; }
		}

		public int[] Button6
		{
			get { return button6; }
			set { button6 = value; }
		}
	}
}
