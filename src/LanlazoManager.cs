using System;
using UnityEngine;

public class LanlazoManager : MonoBehaviour
{
 #region members
 private const string MULTI_PARAMS_DELIMITER = ":::";
 
 private static LanlazoManager sm_instance = null;   
 #endregion
 
 #region additional types
 public delegate void onIncomingNotificationDlg();
 public event onIncomingNotificationDlg onIncomingNotification;
 
 public delegate void onLanlazoClosedDlg(LanlazoSDK.LanlazoExitCodes exitCode, string details);
 public event onLanlazoClosedDlg onLanlazoClosed;

 public delegate void grantCreditsDlg(string data, string signature);  
 public event grantCreditsDlg grantCredits;
 
 public delegate void grantSkuDlg(string data, string signature);
 public event grantSkuDlg grantSku;
 #endregion
 
 #region log functions
 [System.Diagnostics.Conditional("DEBUG_LANLAZO_MANAGER")]
 private static void Log(string msg)
 {
#if DEBUG_LANLAZO_MANAGER
  Debug.Log("LanlazoManager: " + msg);
#endif
 }
 
 [System.Diagnostics.Conditional("DEBUG_LANLAZO_MANAGER")]
 private static void Log(string[] msgs)
 {
  foreach (string msg in msgs)
  {
#if DEBUG_LANLAZO_MANAGER
   Debug.Log("LanlazoManager: " + msg);
#endif
  }
 }
 #endregion 
 
 #region properties
 public static LanlazoManager Instance
 {
  get
  {
   if (sm_instance == null)
   {
    GameObject obj = new GameObject("LanlazoAndroidObject");
    sm_instance = obj.AddComponent<LanlazoManager>();
    DontDestroyOnLoad(obj);
   }
   
   return sm_instance;
  }
 }
 #endregion
 
 #region Unity methods
 void Awake()
 {
  //on game restart in Android
  LanlazoSDKExt.RegistrationFlag = false;
 }
 
 void Start()
 {
 }
 #endregion 
 
 #region public methods
 public void onIncomingNotificationMessage()
 {
  Log("onIncomingNotificationMessage");
  
  if (onIncomingNotification != null)
  {
   onIncomingNotification();
  }
  else
  {
   //by default we show Lanlazo native notification UI when it's outside on an app
   LanlazoSDK.showNotification();
  }
 }
 
 public void onLanlazoClosedMessage(string buffer)
 {
  Log("onLanlazoClosedMessage - " + buffer);
  
  string[] parts = buffer.Split(new string[]{MULTI_PARAMS_DELIMITER}, StringSplitOptions.None);
  
  int exitCode = 0;
  Int32.TryParse(parts[0], out exitCode);
  
  if (onLanlazoClosed != null)
  {
   onLanlazoClosed((LanlazoSDK.LanlazoExitCodes)exitCode, parts[1]);
  }
 }
 
 public void grantCreditsMessage(string buffer)
 {
  Log("grantCreditsMessage - " + buffer);
  
  string[] parts = buffer.Split(new string[]{MULTI_PARAMS_DELIMITER}, StringSplitOptions.None);
  
  if (grantCredits != null)
  {
   grantCredits(parts[0], parts[1]);
  }  
 }
 
 public void grantSkuMessage(string buffer)
 {
  Log("grantSkuMessage - " + buffer);
  
  string[] parts = buffer.Split(new string[]{MULTI_PARAMS_DELIMITER}, StringSplitOptions.None);
  
  if (grantSku != null)
  {
   grantSku(parts[0], parts[1]);
  }  
 }
 #endregion
}
