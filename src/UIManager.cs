using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the purchase state: the Edit Mode button's text, and the Remove Ads and Restore buttons
/// until the purchase is made.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public Text editModeText;
    public GameObject removeAdsObj;
    public GameObject restoreObj;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        RefreshEditorModeText();
        RefreshUIState();
    }

    public void RefreshEditorModeText()
    {
        editModeText.text = StringManager.GetStrByKey(PlayerPrefs.GetInt("Remove_Edit_Ads") == 1 ? "EditMode" : "EditModeAds");
    }

    public void RefreshUIState()
    {
        if (PlayerPrefs.GetInt("Remove_Edit_Ads") == 1)
        {
            removeAdsObj.SetActive(false);
            restoreObj.SetActive(false);
        }
    }
}
