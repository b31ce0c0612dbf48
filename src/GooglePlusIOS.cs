/*
 * Forwards a share request with prefilled text, URL and deep-link id from Unity script code to a
 * native function linked into the iOS app.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GooglePlusIOS {

    /// <summary>
    /// "__Internal" makes the symbol resolve from code statically linked into the app binary.
    /// </summary>
    [DllImport ("__Internal")]
    private static extern void __GooglePlusShare(
        string prefillText, string urlToShare, string deepLinkId);

    public GooglePlusIOS() {
    }

    public void GooglePlusShare(string prefillText, string urlToShare, string deepLinkId) {
        __GooglePlusShare(prefillText, urlToShare, deepLinkId);
    }
}
