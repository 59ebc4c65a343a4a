/*
 * Controls the top bar's setting and shop buttons: locking disables their clicks, and changing
 * visibility first turns the setting animation off.
 */
using Linker;
using UnityEngine;
using UnityEngine.UI;

public class TopBarHandler : MonoBehaviour
{
	public Button SettingBtn;

	public Button ShopBtn;

	private void Start()
	{
	}

	public void DisableTopBar(bool locktop)
	{
		SettingBtn.enabled = !locktop;
		ShopBtn.enabled = !locktop;
	}

	public void SetTopBar(bool setting, bool shop)
	{
		SettingAnimOff();
		SettingBtn.gameObject.SetActive(setting);
		ShopBtn.gameObject.SetActive(shop);
	}

	private void SettingAnimOff()
	{
		Link.UiButton.OffSetting();
	}
}
