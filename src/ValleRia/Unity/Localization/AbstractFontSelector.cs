/*
 * Base for font selectors. Execute is sealed and always passes the current language to UpdateFont,
 * and ShouldAutoUpdate is fixed to true, so instances register for language updates when
 * activated.
 */
using ValleRia.Localization;
using UnityEngine;

namespace ValleRia.Unity.Localization
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public abstract class AbstractFontSelector : AbstractUIAssetSelector
    {
        protected sealed override void Execute()
        {
            UpdateFont(Localizer.CurrentLang);
        }

        protected abstract void UpdateFont(string _language);

        protected override bool ShouldAutoUpdate
        {
            get
            {
                return true;
            }
        }

        protected T GetUIComponent<T>() where T : MonoBehaviour
        {
            // Returns null when the GameObject has no component of type T.
            return GetComponent<T>();
        }
    }
}
