/*
 * Finds UI buttons, HUD panels and sprites by partial name and toggles them. Every lookup walks
 * the Buttons, Huds or SpriteStates array in order and matches with string Contains, so a short
 * name can match several elements. The single-button methods stop at the first match, while the
 * specific-HUD methods apply to every match. HUDs are hidden by fading their CanvasGroup to alpha
 * 0 and making it non-interactive, so the objects themselves stay active.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReferenceManager : SingletonForScripts<UIReferenceManager> {

    public Image[] Buttons;
    public GameObject[] Huds;
    public GameObject MainMenuReferance;
    public Sprite[] SpriteStates;

    /// <summary>
    /// For example, "Map" would match both "MapButton" and "MiniMapButton", and whichever comes
    /// first in Buttons gets locked. Locking disables the Button component and activates a child
    /// that FindChild looks up by the name "lock".
    /// </summary>
    public void LockButton(string ButtonName)
    {
        foreach (var button in Buttons)
        {
            if (button.gameObject.name.Contains(ButtonName))
            {
                button.gameObject.GetComponent<Button>().interactable = false;
                button.gameObject.transform.FindChild("lock").gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Does the reverse of LockButton on the first matching button: it enables interaction again
    /// and hides its "lock" child.
    /// </summary>
    public void UnLockButton(string ButtonName)
    {
        foreach (var button in Buttons)
        {
            if (button.gameObject.name.Contains(ButtonName))
            {
                button.gameObject.GetComponent<Button>().interactable = true;
                button.gameObject.transform.FindChild("lock").gameObject.SetActive(false);
                return;
            }
        }
    }

    /// <summary>
    /// Deactivates only the first matching button; ShowButton reactivates it the same way.
    /// </summary>
    public void HideButton(string ButtonName)
    {
        foreach (var button in Buttons)
        {
            if (button.gameObject.name.Contains(ButtonName))
            {
                button.gameObject.SetActive(false);
                return;
            }
        }
    }

    public void ShowButton(string ButtonName)
    {
        foreach (var button in Buttons)
        {
            if (button.gameObject.name.Contains(ButtonName))
            {
                button.gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Does not change Time.timeScale, unlike ShowHud.
    /// </summary>
    public void HideHud()
    {
        foreach (var hud in Huds)
        {
            hud.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            hud.gameObject.GetComponent<CanvasGroup>().interactable = false;
        }
    }

    public void ShowHud()
    {
        foreach (var hud in Huds)
        {
            hud.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            hud.gameObject.GetComponent<CanvasGroup>().interactable = true;
        }
        // Sets time scale back to 1, so calling ShowHud also restores normal game speed after any
        // pause or slowdown.
        Time.timeScale = 1;
    }

    public void HideAllButtons()
    {
        foreach (var button in Buttons)
        {
            button.gameObject.SetActive(false);
        }
    }
    public void ShowAllButtons()
    {
        foreach (var button in Buttons)
        {
            button.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Has no early return, unlike the button methods: every HUD whose name contains value is
    /// faded.
    /// </summary>
    public void HideSpecificHud(string value)
    {
        foreach (var hud in Huds)
        {
            if (hud.name.Contains(value))
            {
                hud.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                hud.gameObject.GetComponent<CanvasGroup>().interactable = false;
            }
        }
    }

    public void ShowSpecificHud(string value)
    {
        foreach (var hud in Huds)
        {
            if (hud.name.Contains(value))
            {
                hud.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                hud.gameObject.GetComponent<CanvasGroup>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Returns the first button object whose name contains ButtonName, or null when none matches,
    /// so callers need to check for null.
    /// </summary>
    public GameObject GetButtonReferance(string ButtonName)
    {
        foreach (var button in Buttons)
        {
            if (button.gameObject.name.Contains(ButtonName))
            {
                return button.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns right after the first sprite swap, so at most one button changes. If no sprite name
    /// contains ChangeSpriteName, nothing changes.
    /// </summary>
    public void ChangeSpriteTo(string ButtonSource, string ChangeSpriteName)
    {
        foreach (var button in Buttons)
        {
            if (button.gameObject.name.Contains(ButtonSource))
            {
                foreach (var sprite in SpriteStates)
                {
                    if (sprite.name.Contains(ChangeSpriteName))
                    {
                        button.sprite = sprite;
                        return;
                    }
                }
            }
        }
    }
}
