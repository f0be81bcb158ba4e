// Stands in for EZ GUI's UIPanel and UIPanelManager: a manager's panels are its direct children,
// matched by object name; the panel brought in is active, the others are not.
using UnityEngine;

public class UIPanel : MonoBehaviour { }

public class UIPanelManager : MonoBehaviour
{
    // Shows the panel with this name (SetActiveRecursively(true)) and hides the manager's others.
    public void BringIn(string panelName)
    {
        GameObject shown = null;
        foreach (Transform child in transform)
        {
            if (child.name == panelName && shown == null) shown = child.gameObject;
            else child.gameObject.SetActiveRecursively(false);
        }
        if (shown != null) shown.SetActiveRecursively(true);
        else Debug.Log("EZ GUI: panel manager " + name + " has no panel " + panelName);
    }

    // Hides every panel of this manager.
    public void Dismiss()
    {
        foreach (Transform child in transform) child.gameObject.SetActiveRecursively(false);
    }
}
