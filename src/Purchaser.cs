using UnityEngine;
using Services;

/// <summary>
/// Buys guns through the billing service (a stand-in here, see README). A gun is unlocked
/// (PlayerPrefs "Gun&lt;id&gt;" = "yes") only when its purchase is paid.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public void BuyGun(int id)
    {
        if (BillingService.Buy("gun" + id))
        {
            PlayerPrefs.SetString("Gun" + id, "yes");
            PlayerPrefs.Save();
        }
    }
}
