/*
 * Label component that writes the translated word into the Text on the same GameObject whenever
 * Execute runs. Translate lets other code trigger the same refresh.
 */
using ValleRia.Localization;
using ValleRia.Logging;
using UnityEngine.UI;

namespace ValleRia.Unity.Localization
{
    [UnityEngine.RequireComponent (typeof (Text))]
    public class LabelTranslate : AbstractLabelTranslate
    {

        protected override void Execute()
        {
            var label = GetComponent<Text>();

            if (label == null)
                return;
            
            if (HasWord())
            {
                label.text = GetTranslation();
            }
            else
            {
                // An empty word id leaves the current text unchanged and only logs an error.
                Logger.Error("Cannot translate, no word has been set in " + transform.name);
            }
        }

        public void Translate()
        {
            Execute();
        }
    }
}
