/*
 * Handles billing callbacks on a Unity component: supported billing sets isInit, failures show
 * toast messages, and setAchat records a purchase by saving a PlayerPrefs flag, setting
 * Config.NOADS and passing currentSKU to the CamGarage fetched in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Iap : MonoBehaviour
{

    public bool isInit = false;

    

    /// <summary>
    /// Fetched from the same GameObject in Start; if none is found, setAchat throws when it calls
    /// retourPurchaseOK.
    /// </summary>
    private CamGarage myGarage; 


  
    private string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    //product code
    public string currentSKU = "";

  void Start()
  {
    
    myGarage = GetComponent<CamGarage>();
   
  }
  
  public void Launch( string SKU)
  {
  }
  
  void OnEnable()
  {
  }
  
  void OnDisable()
  {
  }
  
  void billingSupportedEvent()
  {
    iapRestore();
    isInit = true;
    
  }
  void billingNotSupportedEvent (string error)
  {
	showInfo("暂未开放");
    isInit = false;
  }
  void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
  {
  }
  void queryInventoryFailedEvent(string error) 
  {
	showInfo("连接失败");
  }
  
  void purchaseFailedEvent (string error, int response)
  {		
	showInfo("支付失败");	
  }


  void iapBuy() {
    
  }

  void iapRestore()
  {
   
  }


  void setAchat ()
  {
    showInfo( FPLocalization.Instance.GetTS("buy_thank")  );
    // PlayerPrefs.Save keeps the flag across restarts, while Config.NOADS covers the running
    // session.
    PlayerPrefs.SetInt("nosda", 1);
    PlayerPrefs.Save();
    Config.NOADS = true;
    // Passes currentSKU as it stands, so it must hold the bought product code before this runs.
    myGarage.retourPurchaseOK(currentSKU);


  }

  void showInfo( string msg)
    {
     
     // The toast always shows the message; it is logged only when Config.DEBUG is true.
     Config.myToast.showToast(  msg );
      if (Config.DEBUG)
       Debug.Log(msg);
    }
    

}
