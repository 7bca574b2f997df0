using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Every public member is a static pass-through to the Android adapter and does nothing on other
/// platforms.
/// </summary>
public class LanlazoSDK
{
    /*
    * Lanlazo Unity Codebase
        * LanlazoSDK.cs
        *
        * Used to exchange information between Lanlazo conversion agent and Unity Plugins
    */

    // ----- low level native plugin interop -----    
    static AndroidJavaObject _plugin = null;

    public enum LanlazoExitCodes
    {
        OK = 1,
        UNAVAILABLE = 2,
        START_NATIVE_STORE = 3,
        GO_TO_GAME_SHOP = 4,
    }

    /// <summary>
    /// Runs once, before the class is first used. The adapter is fetched only on Android, so on
    /// every other platform _plugin stays null. That is why each method below returns early off
    /// Android: calling Call on the null field would throw.
    /// </summary>
    static LanlazoSDK()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.lanlazo.unity.adapter.Adapter"))
            {
                // Only the Java class handle is disposed by the using block. The returned adapter
                // is kept in the static field and is never disposed here.
                _plugin = jc.CallStatic<AndroidJavaObject>("instance");
            }
        }
    }

    [Conditional("DEBUG_LANLAZO_SDK")]
    private static void Log(string msg)
    {
    }

    /**
    * Set console log ON/OFF    
    * @param enable true / false
    */
    public static void setLogEnabled(bool enable)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        // The method name is a plain string looked up on the Java side at run time. A rename on
        // either side is not caught at compile time and only fails when the call is made.
        _plugin.Call("setLogEnabled", enable);
    }

    /**
    * Enables/disables the monetisation features of Lanlazo, that show a menu when trapped in a payment flow. 
    * @param sku SKU string in Google Plus (or iOS), base 64 string, Should be exactly the same as entered for the product in Lanlazo Dashboard menu.
    * @param showMenu true/false
    * @param developerPayload Developer Payload string, It will be passed along with the /events POST requests in gamemeta/developer_payload
    * 
    */
    public static void startPurchase(string sku, bool showMenu, string developerPayload)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("startPurchase", sku, showMenu, developerPayload);
    }

    /**
    * In normal query mode, when there is a campaign for user, this can be called to show it on UI.
    */
    public static void showNotification()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("showNotification");
    }

    /**
     * Shows Lanlazo Center, Wishlist
     * @param developerPayload A string value that will be passed with LanlazoAPI calls
     */
    public static void startLanlazoCenter(string developerPayload)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("startLanlazoCenter", developerPayload);
    }

    /**
    * Sends a recorded event to server
    * @param eventName Event Name
    */
    public static void track(string eventName)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("track", eventName);
    }

    /**
    * Sends a recorded event to server for an ad campaign    
    * @param eventName Event Name
    * @param jsonParams Parameters in JSON format String
    */
    public static void track(string eventName, string jsonParams)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        // jsonParams is passed on as a raw string, and nothing here checks that it is valid JSON.
        _plugin.Call("track", eventName, jsonParams);
    }

    /**
    * Event Names
    */
    public static class LanlazoEventNames
    {
        /// <summary>
        /// These strings are the event names sent through track, so changing a value changes what
        /// the server records. The constant names themselves can be renamed freely.
        /// </summary>
        public const string NEW_PLAYER = "newPlayer";                            // > player registered into the game
        public const string CLIENT_DEVICE = "clientDevice";                      // > device id
        public const string GAME_STARTED = "gameStarted";                        // > game session started
        public const string LEVEL_UP = "levelUp";                                // > user level increased or initial level is evaluated.
        public const string TRANSACTION = "transaction";                         // > in/out game transactions
        public const string UI_INTERACTION = "uiInteraction";                    // > main UI interaction views visible/hidden
        public const string OPTIONS = "options";                                 // > score, difficulty setting, map versions, starting character, etc
        public const string ACHIEVEMENT = "achievement";                         // > reward/merit obtained in the Google Play Service Achievements
        public const string CHARACTER_CREATED = "characterCreated";              // > user creates a character
        public const string CHARACTER_DELETED = "characterDeleted";              // > user deletes a character
        public const string CHARACTER_UPDATED = "characterUpdated";              // > user changes a character stats
        public const string ENGAGEMENT = "engagement";                           // > for engagement monitoring and modelling purposes
        public const string FEATURE_UNLOCKED = "featureUnlocked";                // > user unlocks game features
        public const string GAME_ENDED = "gameEnded";                            // > game session ended
        public const string GIFT_RECEIVED = "giftReceived";                      // > account receives in/out game gift
        public const string GIFT_SENT = "giftSent";                              // > account sends in/out game gift            
        public const string GROUP = "group";                                     // > gaming session in group mode
        public const string HAND_ACTION = "handAction";                          // > game hand round
        public const string HAND_SUMMARY = "handSummary";                        // > more details of the game hand round
        public const string HELP = "help";                                       // > user requests help on a topic
        public const string INVITE_RECEIVED = "inviteReceived";                  // > account receives an invitation from other account for some sort of game mode
        public const string INVITE_SENT = "inviteSent";                          // > account invites others for some sort of game mode
        public const string ITEM_ACTIONED = "itemActioned";                      // > item used or equipped            
        public const string ITEM_COLLECTED = "itemCollected";                    // > item collected
        public const string JOIN_TABLE = "joinTable";                            // > an invited account accepted an invitation    
        public const string MATCH_DRAWN = "matchDrawn";                          // > When the match ends but no resolved winners
        public const string MATCH_LOST = "matchLost";                            // > match lost
        public const string MATCH_OBJECTIVE = "matchObjective";                  // > any objective in a match is achieved
        public const string MATCH_STARTED = "matchStarted";                      // > match started
        public const string MATCH_SUMMARY = "matchSummary";
        public const string MATCH_WON = "matchWon";                              // > match won
        public const string MESSAGE_RECEIVED = "messageReceived";                // > in/out game message receieved
        public const string MESSAGE_SENT = "messageSent";                        // > in/out game message sent
        public const string MISSION_ABANDONED = "missionAbandoned";              // > stage abandoned
        public const string MISSION_COMPLETED = "missionCompleted";              // > stage accomplished
        public const string MISSION_FAILED = "missionFailed";                    // > stage/game over
        public const string MISSION_STARTED = "missionStarted";                  // > controlled event before tracking mission timing events
        public const string PLAYER_ASSIST = "playerAssist";                      // > assistance to other player
        public const string PLAYER_DEFEATED = "playerDefeated";                  // > player defeat
        public const string PLAYER_HEALED = "playerHealed";                      // > player healed because of skill or whatever
        public const string PLAYER_KILL = "playerKill";                          // > user kills monster or opponent
        public const string PLAYER_SPAWNED = "playerSpawned";                    // > player spawned
        public const string PRODUCT_VIEWED = "productViewed";                    // > visits/peeks the product/item details
        public const string SHOP_ENTERED = "shopEntered";                        // > enters the in-game shop
        public const string SKILL_UPGRADED = "skillUpgraded";                    // > player skill upgraded            
        public const string SKILL_USED = "skillUsed";                            // > player skill used
        public const string SOCIAL = "social";                                   // > something to do with social network like invite, sent gifts, accept invite, share, etc.
        public const string SOCIAL_REWARD = "socialReward";                      // > social reward earned.
        public const string SPIN_SUMMARY = "spinSummary";
        public const string SUPPORT = "support";                                 // > user requests for support

        //---------------------------------------------------------------------------------------
        // Lanlazo Internal Events
        //---------------------------------------------------------------------------------------    
        public const string GAME_INITIALIZED = "gameInitialized";                // > registering game
        public const string THIRD_PARTY_AD_SHOWN = "thirdPartyAdShown";          // > Third Party Ad Shown
        public const string THIRD_PARTY_AD_CLOSED = "thirdPartyAdClosed";        // > Third Party Ad Closed

        //---------------------------------------------------------------------------------------
        // Pre-defined event names that can be used
        //---------------------------------------------------------------------------------------    
        public const string PLAYSTORE_PURCHASE_STARTED = "storeStarted";
        public const string PLAYSTORE_PURCHASE_SUCCESS = "storeSuccess";
        public const string PLAYSTORE_PURCHASE_FAILURE = "storeFailed";
    }

    /// <summary>
    /// Values are set explicitly because they are sent as integers by trackStorePurchaseFailure.
    /// </summary>
    public enum StoreFailureReasons
    {
        USER_CANCELED = 0,
        ERROR = 1,
        SIGNATURE_VERIFICATION = 2
    }

    /**
     * Use this call to give extra before you give the PurchaseProducts/ConsumeProducts messages after a successful IAB
     */
    public static void trackStorePurchaseStarted(string sku)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("trackStorePurchaseStarted", sku);
    }

    /**
    * Tracking native-store purchase success
    *
    * @param sku
    */
    public static void trackStorePurchaseSuccess(string sku)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("trackStorePurchaseSuccess", sku);
    }
    
    public static void trackStorePurchaseFailure()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        // Calls the same native method as the overload below, but with no argument, so no reason
        // is reported.
        _plugin.Call("trackStorePurchaseFailure");
    }

    public static void trackStorePurchaseFailure(StoreFailureReasons reason)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        // The enum is sent as its integer value, so the numbers in StoreFailureReasons are what
        // the native side receives. Renumbering a member changes the reason reported.
        _plugin.Call("trackStorePurchaseFailure", (int) reason);
    }
}
