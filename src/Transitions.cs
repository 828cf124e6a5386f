/*
 * Drives panel navigation. Forward transitions activate a panel, play its clip and append it to a
 * history list. Reverse transitions play the reverse clip, drop the panel from the list and play a
 * canvas-level deactivation clip chosen by which known panel it is. Panel references are read from
 * the GameObjects singleton. The vertical variants also set the object's active state directly.
 */
using UnityEngine;
using System.Collections.Generic;


public class Transitions : Persistent<Transitions>
{
    /// <summary>
    /// Ordered history of opened panels. The last element is the most recently added one, which
    /// PreviousPanelFromList reads.
    /// </summary>
    public List<GameObject> _PanelContainer;

    public Transitions()
    {
        _PanelContainer = new List<GameObject>();
    }

    public void HorizontalTransitionForward(GameObject obj)
    {
        ActivatePanel(obj);
        obj.GetComponent<Animation>().Play("HorizontalTransitionForward");
        // A panel is appended only if absent, so reopening one keeps its old position: with
        // history [A, B], reopening A leaves [A, B] and PreviousPanelFromList still returns B.
        AddPanelInList(obj);
    }

    public void HorizontalTransitionReverse(GameObject obj)
    {
        obj.GetComponent<Animation>().Play("HorizontalTransitionReverse");
        RemovePanelFromList(obj);
        // DeactivatePanel does not disable obj; it only plays a canvas clip, so the panel stays
        // active here.
        DeactivatePanel(obj);
    }

    public void VerticalTransitionForward(GameObject obj)
    {
        obj.SetActive(true);
        ActivatePanel(obj);
        obj.GetComponent<Animation>().Play("VerticalTransitionForward");
        AddPanelInList(obj);
    }

    public void VerticalTransitionReverse(GameObject obj)
    {
        obj.GetComponent<Animation>().Play("VerticalTransitionReverse");
        RemovePanelFromList(obj);
        DeactivatePanel(obj);
        obj.SetActive(false);
    }

    public void AddPanelInList(GameObject g)
    {
        if (!_PanelContainer.Contains(g))
        {
            _PanelContainer.Add(g);
        }
    }

    public void RemovePanelFromList(GameObject g)
    {
        // Removes only the first match and does nothing when the panel is not in the list.
        _PanelContainer.Remove(g);
    }

    public GameObject PreviousPanelFromList()
    {
        // Requires at least one recorded panel; an empty list makes the index -1 and throws
        // ArgumentOutOfRangeException.
        return _PanelContainer[_PanelContainer.Count - 1];
    }

    public void ActivatePanel(GameObject obj)
    {
        obj.SetActive(true);
    }

    public void DeactivatePanel(GameObject obj)
    {
        // The panel is compared by reference against each panel held by GameObjects. A panel
        // matching none of them plays no clip.
        if (obj == Persistent<GameObjects>.Instance.MainPanel)
        {
            Persistent<GameObjects>.Instance.Canvas.GetComponent<Animation>().Play("MainPanelDeactivate");
        }
        else if (obj == Persistent<GameObjects>.Instance.GamePanel)
        {
            Persistent<GameObjects>.Instance.Canvas.GetComponent<Animation>().Play("GamePanelDeactivate");
        }
        else if (obj == Persistent<GameObjects>.Instance.IAPPanel)
        {
            Persistent<GameObjects>.Instance.Canvas.GetComponent<Animation>().Play("IAPPanelDeactivate");
        }
        else if (obj == Persistent<GameObjects>.Instance.SettingPanel)
        {
            Persistent<GameObjects>.Instance.Canvas.GetComponent<Animation>().Play("SettingPanelDeactivate");
        }
        else if (obj == Persistent<GameObjects>.Instance.TutorialPanel)
        {
            Persistent<GameObjects>.Instance.Canvas.GetComponent<Animation>().Play("TutorialPanelDeactivate");
        }
        else if (obj == Persistent<GameObjects>.Instance.RatePanel)
        {
            Persistent<GameObjects>.Instance.Canvas.GetComponent<Animation>().Play("RatePanelDeactivate");
        }
        else if (obj == Persistent<GameObjects>.Instance.MessagePanel)
        {
            Persistent<GameObjects>.Instance.Canvas.GetComponent<Animation>().Play("MessagePanelDeactivate");
        }
    }

}
