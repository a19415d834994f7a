/*
 * On Awake, replaces each listed Text's content with the translation of its term from
 * LocalisationWrapper. Entries with no Text or an empty term are skipped. When no translation
 * exists, the original text stays and an error names the text box, scene and term.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GDPR_Manager
{
    public class GDPRLocalisationController : MonoBehaviour
    {
        [SerializeField]
        private List<GDPRTextLocalisation> m_gdprTextLocalisations;

        private void Awake()
        {
            foreach (GDPRTextLocalisation gdprTextLocalisation in m_gdprTextLocalisations)
            {
                AddLocalisation(gdprTextLocalisation.m_localisationTerm, gdprTextLocalisation.m_textToLocalise);
            }

        }

        private void AddLocalisation(string a_tag, Text a_textBox)
        {
            if (a_textBox != null && !string.IsNullOrEmpty(a_tag))
            {
                string str = string.Empty;
                if (LocalisationWrapper.TryGetTranslation(a_tag, out str))
                {
                    // The translation replaces the whole text as it is.
                    a_textBox.text = str;
                }
                else
                {
                    string lookingForTextBoxWithName = a_textBox.name;
                    string sceneName = SceneManager.GetActiveScene().name;

                    Debug.LogError("No Localisation found for TextBox '" + lookingForTextBoxWithName + "' in scene " + sceneName + "' with tag: '" + a_tag + "'. Leaving original Text");
                }
            }
        }
    }

    /// <summary>
    /// Serializable, so entries can be edited in the inspector as pairs of a Text component and a
    /// localisation term.
    /// </summary>
    [System.Serializable]
    class GDPRTextLocalisation
    {
        public Text m_textToLocalise;
        public string m_localisationTerm;
    }
}
