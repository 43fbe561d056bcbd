namespace LearningEnglish.Properties {
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// Mono's settings provider writes an empty value for every setting still at its default,
        /// and an empty colour reads back as Color.Empty. A value set again from itself is no
        /// longer the default, so every setting is written as it is.
        /// </summary>
        public override void Save() {
            foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }
    }
}
