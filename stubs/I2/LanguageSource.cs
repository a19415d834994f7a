// Stand-in for I2 Localization's I2.Loc.LanguageSource: the component listing the languages,
// which start as those of LocalizationManager's table.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSource : MonoBehaviour
    {
        public List<LanguageData> mLanguages = LocalizationManager.GetAllLanguages().Select(n => new LanguageData { Name = n }).ToList();
    }
}
