using UnityEngine;

/// <summary>
/// The in-game menu: opens on its menu panel, or on the shop when DirectOpenShop is set.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public bool DirectOpenShop;
	public GameObject MenuPanel;
	public GameObject ShopPanel;

	// Public so the Buy Gems popup can open the menu on the shop
	public void Start()
	{
		ShopPanel.SetActive(DirectOpenShop);
		MenuPanel.SetActive(!DirectOpenShop);
	}

	// The shop request lasts until the menu closes: a menu opened for the first time gets its own
	// Start after the popup's call, which must open the shop too. Closed, it goes back to its menu
	// panel for the next opening.
	public void ExitMenu()
	{
		DirectOpenShop = false;
		Start();
		gameObject.SetActive(false);
		UIReferenceManager.Instance.ShowHud();
	}
}
