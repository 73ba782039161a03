using System.Configuration;
using System.Drawing;

namespace FormBuilder.Properties
{
    /// <summary>
    /// User settings: the colours and font that a new form starts with.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono writes a setting that was never assigned as an empty value, which reads back as an
        /// empty colour or font: each is assigned before it is written.
        /// </summary>
        public override void Save()
        {
            ForeColor = ForeColor;
            BackColor = BackColor;
            Font = Font;
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("Black")]
        public Color ForeColor
        {
            get { return (Color)this["ForeColor"]; }
            set { this["ForeColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("White")]
        public Color BackColor
        {
            get { return (Color)this["BackColor"]; }
            set { this["BackColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Microsoft Sans Serif, 8.25pt")]
        public Font Font
        {
            get { return (Font)this["Font"]; }
            set { this["Font"] = value; }
        }
    }
}
