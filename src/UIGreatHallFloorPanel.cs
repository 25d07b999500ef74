/*
 * Refreshes the base floor panel, then hides every sub-panel and re-enables the one matching the
 * shown entity's ID, so at most one stays visible and other IDs show none.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class UIGreatHallFloorPanel : UIFloorPanel {

    /// <summary>
    /// Indexes 0, 1 and 2 must be assigned, matching the three entity IDs checked in UpdatePanel.
    /// </summary>
    public Transform[] differentPanels;

    public override void UpdatePanel()
    {
        base.UpdatePanel();

        HideAllPanels();

        if (GetGameEntity().entityID == EntityID.ShopApocalypse)
        {
            differentPanels[0].gameObject.SetActive(true);
        }
        else if (GetGameEntity().entityID == EntityID.ShopSoul)
        {
            differentPanels[1].gameObject.SetActive(true);
        }
        else if (GetGameEntity().entityID == EntityID.EventPanel)
        {
            differentPanels[2].gameObject.SetActive(true);
        }
    }

    private void HideAllPanels()
    {
        for (int i = 0; i < differentPanels.Length; i++)
        {
            differentPanels[i].gameObject.SetActive(false);
        }
    }
}
