using UnityEngine;

public class VW_KongregateAPI : MonoBehaviour
{
    bool isKongregate = false;
    int userId;
    string username = "Guest";
    string gameAuthToken = string.Empty;
    
    private static VW_KongregateAPI defaultAPI;

    public static VW_KongregateAPI DefaultAPI()
    {
        if (!defaultAPI)
        {
            GameObject singleton = new GameObject("MyUnityObject");
            defaultAPI = singleton.AddComponent<VW_KongregateAPI>();
            DontDestroyOnLoad(defaultAPI);
        }
        return defaultAPI;
    }

    // If you have access to the ActionScript API's,
    // call this and wait for OnKongregateAPILoaded
    public void InitAPI()
    {
        Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" +
                                 " kongregateUnitySupport.initAPI('MyUnityObject', 'OnKongregateAPILoaded');" +
                                 "};");
    }

    // Callback function for when our API access loads
    public void OnKongregateAPILoaded(string userInfoString)
    {
        isKongregate = true;
        string[] param = userInfoString.Split('|');
        userId = int.Parse(param[0]);
        username = param[1];
        gameAuthToken = param[2];

        
    }

    // Function for when our user signs in
    public void OnKongregateUserSignedIn(string userInfoString)
    {
        string[] param = userInfoString.Split('|');
        userId = int.Parse(param[0]);
        username = param[1];
        gameAuthToken = param[2];
        
    }

    // If you need to recognize sign-in events, hook this up:
    private void RegisterSignInHandler()
    {
        Application.ExternalEval("kongregate.services.addEventListener('login', function(){" +
            "   var services = kongregate.services;" +
            "   var params=[services.getUserId(), services.getUsername(), services.getGameAuthToken()].join('|');" +
            "   kongregateUnitySupport.getUnityObject().SendMessage('MyUnityObject', 'OnKongregateUserSignedIn', params);" +
            "});");
    }

    // Submit an integer stat:
    public void SubmitIntStat(string statName, int score)
    {
        if (!isKongregate) return;
        Application.ExternalCall("kongregate.stats.submit", statName, score);
    }
}
