/*
 * Sets the text of the Label under ButtonPlay in the Buttons object and, when a cost with energy
 * is given, switches on the label's first child as the energy icon. ApplyText has to run before
 * ApplyCost, because ShowEnergyIcon reads the label that ApplyText stores in m_label.
 */
using Brimenex.Resources;
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class SetForwardButtonAttributesAction : AbstractAction
    {
        private string m_labelText;
        private ResourceCollection m_cost;
        private UILabel m_label;
        
        public SetForwardButtonAttributesAction(string _text, ResourceCollection _cost)
        {
           m_labelText = _text;
           m_cost = _cost;
        }

        /// <summary>
        /// Text-only form: the cost is null, so ApplyCost returns before checking energy.
        /// </summary>
        public SetForwardButtonAttributesAction(string _text) : 
            this(_text, null)
        {
        }

        protected override void ExecuteNow()
        {
            ApplyText();
            ApplyCost();
            Finish();
        }

        private void ApplyText()
        {
            Transform buttons = GameObject.Find("Buttons").transform;
            Transform play = buttons.FindChild("ButtonPlay").transform;
            m_label = play.FindChild("Label").GetComponent<UILabel>();
            m_label.text = m_labelText;            
        }

        private void ApplyCost()
        {
            if (m_cost == null)
            {
                return;
            }

            int energyCost = m_cost.GetResourceCount("energy");

            // The icon is only ever switched on here. A zero or negative energy cost leaves it in
            // whatever state it already had.
            if (energyCost > 0)
            {
                ShowEnergyIcon();
            }
        }

        private void ShowEnergyIcon()
        {
            Transform icon = m_label.transform.GetChild(0);
            icon.gameObject.SetActive(true);
        }
    }
}
