/*
 * Exposes the static GenericPanelMgr's latest panel name, active panel names and open panel count
 * as IActiveModalPanelProvider instance properties, and holds no state of its own.
 */
using ValleRia.Scenes;
using System.Collections.Generic;

public class ModalPanelProvider : IActiveModalPanelProvider
{
    public ModalPanelProvider()
    {
    }

    public string LatestPanelName
    {
        get
        {
            return GenericPanelMgr.LatestPanelName;
        }
    }

    public IList<string> AllActivePanelNames
    {
        get
        {
            return GenericPanelMgr.AllActivePanelNames;
        }
    }

    public int TotalOpenPanels
    {
        get
        {
            return GenericPanelMgr.TotalOpenPanels;
        }
    }
}
