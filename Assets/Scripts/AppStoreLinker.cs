/*
 * LinkToAppStore starts downloading a text file whose content is treated as a URL. The coroutine
 * waits for it, logs whether any text arrived, opens that text as a URL, disposes the request and
 * removes this component. Dispose releases a request still held.
 */
using UnityEngine;
using System.Collections;
using System;

public class AppStoreLinker : MonoBehaviour, IDisposable
{
    WWW mDownload;
    string mUrlToFindAppStoreLink = "http://dev.studio.example/pyramid/AppStore/AppStoreLink.txt";
    IEnumerator downloadTextFile()
    {
        yield return mDownload;

        if (mDownload.text.Length == 0)
        {
            Debug.Log("COULD NOT FIND LINK TO APPSTORE");
        }
        else
        {
            Debug.Log("LINK TO APPSTORE FOUND");
        }
        Application.OpenURL(mDownload.text);
        mDownload.Dispose();
        mDownload = null;
        Destroy(this);
    }

    public void LinkToAppStore()
    {
        mDownload = new WWW(mUrlToFindAppStoreLink);
        StartCoroutine(downloadTextFile());
    }

    #region Deterministic Destructor

    ~AppStoreLinker()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the explicit Dispose path releases the download; the finalizer passes false and touches
    /// nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (mDownload != null)
            {
                mDownload.Dispose();
                mDownload = null;
            }
        }
    }
    #endregion Deterministic Destructor
}
