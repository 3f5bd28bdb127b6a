/*
 * Wraps the Facebook SDK in a singleton that initializes or reactivates the SDK on awake, logs in
 * with read permissions, and shares either a link card or a screenshot. Each share entry point
 * checks FB.IsLoggedIn first. Without a session it starts a login, and that login's callback
 * finishes the share, so a share runs only after a successful login. Login callbacks copy the
 * current token string into accessToken, and the plain LoginFB also raises the static
 * onLoginSuccess delegate. Share and photo-post results go to ShareCallback, which only logs the
 * outcome.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FacebookManager : Singleton<FacebookManager>
{
    public delegate void OnLoginSuccess();
    /// <summary>
    /// Raised only from OnLoginResult, that is after LoginFB() without a callback succeeds; being
    /// static, subscribers stay registered across scenes until removed.
    /// </summary>
    public static OnLoginSuccess onLoginSuccess;

    /// <summary>
    /// Refreshed by InitCallback, AuthCallback and OnLoginResult; the callback overload of LoginFB
    /// and OnLoginResultShareLink leave it unchanged.
    /// </summary>
    public string accessToken;
    /// <summary>
    /// Set before a login started by ShareScreenshot or ShareLink; AuthCallback reads it to
    /// continue into ShareScreenshot.
    /// </summary>
    private bool m_IsCallingShare = false;

    public bool IsLoggedIn
    {
        get
        {
            return FB.IsLoggedIn;
        }
    }

    public static bool IsNeedCancelMessage = false;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Only a root object can be marked DontDestroyOnLoad, so a nested manager lives as long as
        // its parent.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(this);
        }
        // When the SDK is already initialized, for example by an earlier instance, only the app
        // activation event is sent.
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// Runs when FB.Init finishes; if a session survived from an earlier run, accessToken is
    /// restored from it.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            string log = string.Format("FacebookManager OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
             FB.IsLoggedIn, FB.IsInitialized);

            Debug.Log(log);

            FB.ActivateApp();

            if (FB.IsLoggedIn)
            {
                var aToken = AccessToken.CurrentAccessToken;
                accessToken = aToken.TokenString;

                Debug.Log(aToken.UserId);
            }
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    private void AuthCallback(ILoginResult result)
    {
        Debug.Log("AuthCallback " + FB.IsLoggedIn);
        if (FB.IsLoggedIn)
        {
            Debug.Log(FB.IsLoggedIn);
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);
            accessToken = aToken.TokenString;
            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }

            // Resumes the share deferred by ShareScreenshot; FB.IsLoggedIn is now true, so it goes
            // straight to the capture coroutine instead of logging in again.
            if (m_IsCallingShare)
            {
                ShareScreenshot();
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }

        // Cleared on success and failure alike, so a later login through AuthCallback does not
        // start a share.
        m_IsCallingShare = false;
    }

    //LOGIN
    public void LoginFB()
    {
        Debug.Log("LoginFB");
        var perms = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(perms, OnLoginResult);
    }
    /// <summary>
    /// Also requests user_friends and hands the result to the caller, without updating accessToken
    /// or raising onLoginSuccess.
    /// </summary>
    public void LoginFB(FacebookDelegate<ILoginResult> callback)
    {
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(perms, callback);
    }

    void OnLoginResult(IResult result)
    {
        // A null result counts as a failed login and the session is cleared with FB.LogOut.
        if (result == null)
        {
            FB.LogOut();
            return;
        }

        if (FB.IsLoggedIn)
        {
            Debug.Log("User login success");
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            accessToken = aToken.TokenString;
            Debug.Log(aToken.UserId);
            if (onLoginSuccess != null)
            {
                onLoginSuccess();
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    public void ShareFB()
    {
        FB.ShareLink(new System.Uri("https://developers.facebook.com/"), "Road Legends", "Best shoot'em up game", new System.Uri("http://imageshack.com/a/img908/1595/2zKwT9.png"), ShareCallback);
    }

    /// <summary>
    /// The checks run in order: error, then cancelled, then a non-empty raw response. An error is
    /// therefore reported even if Cancelled is also set.
    /// </summary>
    void ShareCallback(IResult result)
    {
        if (result == null)
        {
            Debug.Log("Null");
            return;
        }
        // Some platforms return the empty string instead of null.
        if (!string.IsNullOrEmpty(result.Error))
            Debug.Log("Error " + result.Error);
        else if (result.Cancelled)
            Debug.Log("Cancelled " + result.Error);
        else if (!string.IsNullOrEmpty(result.RawResult))
            Debug.Log("Success!");
        else
            Debug.Log("Empty");
    }

    public void ShareScreenshot()
    {
        // Without a session, a login is requested first; the flag makes AuthCallback share once the
        // login succeeds.
        if (!FB.IsLoggedIn)
        {
            m_IsCallingShare = true;
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, AuthCallback);
        }
        else
        {
            StartCoroutine(TakeScreenshot());
        }
    }

    public void ShareLink()
    {
        if (!FB.IsLoggedIn)
        {
            m_IsCallingShare = true;
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, OnLoginResultShareLink);
        }
        else
        {
            ShareLinkFacebook();
        }
    }

    void OnLoginResultShareLink(IResult result)
    {
        if (result == null)
        {
            FB.LogOut();
            return;
        }

        if (FB.IsLoggedIn)
        {
            Debug.Log("User login success");
            ShareLinkFacebook();
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// The texture is sized from the screen when the coroutine starts, and pixels are read after
    /// WaitForEndOfFrame, when the frame is fully rendered. On a 1080x1920 screen, the whole
    /// 1080x1920 area is copied, encoded as JPEG at quality 65, and posted to me/photos as the
    /// image field.
    /// </summary>
    IEnumerator TakeScreenshot()
    {
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        yield return new WaitForEndOfFrame();
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToJPG(65);
        // Only the encoded bytes are needed for the upload, so the texture is released right away.
        Destroy(tex);
        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "Screenshot.jpg");

        FB.API("me/photos", HttpMethod.POST, ShareCallback, wwwForm);
    }

    /// <summary>
    /// Logs a result the same way ShareCallback does, except that a null result goes straight to
    /// ShareLinkFacebook.
    /// </summary>
    void OnPublishActionsResult(IResult result)
    {
        if (result == null)
        {
            ShareLinkFacebook();
            return;
        }
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error - Check log for details\n" + result.Error);
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled PublishActions login - Check log for details \n" + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success login");
        }
        else
        {
            Debug.Log("Empty");
        }
    }

    /// <summary>
    /// The link is built from the store page for Application.identifier, with the product name as
    /// its title.
    /// </summary>
    void ShareLinkFacebook()
    {
        var gameName = Application.productName;
        var message = "Download and play now !";
        var url = "http://i.imgur.com/CDvEpJI.png";

        FB.ShareLink(
                new System.Uri("https://play.google.com/store/apps/details?id=" + Application.identifier),
                gameName,
                message,
                new System.Uri(url),
                ShareCallback);
    }
}
