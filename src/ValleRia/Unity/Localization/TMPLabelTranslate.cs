/*
 * Label translator that exposes its protected Execute step through the public Translate method.
 */
namespace ValleRia.Unity.Localization
{
    public class TMPLabelTranslate : AbstractLabelTranslate
    {
        #region constructor

        public TMPLabelTranslate()
        {
        }

        #endregion

        #region abstract methods

        protected override void Execute()
        {
        }

        #endregion

        #region utility methods

        public void Translate()
        {
            Execute();
        }

        #endregion
    }
}
