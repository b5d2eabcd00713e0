using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// Gives the texts of Resources/Localization.json in the system's language: Chinese for any
    /// Chinese, else English.
    /// </summary>
    public class LocalizationManager : BaseManager
    {
        private Dictionary<string, Dictionary<string, string>> dict_Localization;

        private string language;

        public LocalizationManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        public override void Awake()
        {
            TextAsset textAsset = Resources.Load<TextAsset>("Localization");
            dict_Localization = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(textAsset.text);
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    language = "Chinese";
                    break;
                default:
                    language = "English";
                    break;
            }
        }

        /// <summary>
        /// A key that the file lacks comes back as itself.
        /// </summary>
        public string GetLocalizationContent(string primaryKey)
        {
            return dict_Localization.TryGetValue(primaryKey, out Dictionary<string, string> contents) ? contents[language] : primaryKey;
        }
    }
}
