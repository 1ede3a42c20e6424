/*
 * Opens a web address when a hyperlink in the TextPic component on the same object is clicked.
 * Each click arrives as a link name, which is matched against an inspector-filled list of name and
 * URL pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class HrefManager : MonoBehaviour
{
    public List<HyperLinkDetails> hyperLinkDetails = new List<HyperLinkDetails>();

    // Paired with OnDisable, so the listener is back after each enable
    void OnEnable()
    {
        gameObject.GetComponent<UnityEngine.UI.Extensions.TextPic>().onHrefClick.AddListener(OnHrefClick);
    }
    void OnDisable()
    {
        gameObject.GetComponent<UnityEngine.UI.Extensions.TextPic>().onHrefClick.RemoveListener(OnHrefClick);
    }
    private void OnHrefClick(string hrefName)
    {
        Debug.Log("Click on the " + hrefName);
        // Linear search where the first entry with a matching name wins; an unmatched name only
        // produces the log line.
        for (int i = 0; i < hyperLinkDetails.Count; i++)
        {
            if (hyperLinkDetails[i].hyperlinkName == hrefName)
            {
                Application.OpenURL(hyperLinkDetails[i].hyperlinkURL);
                break;
            }
        }
    }
}
/// <summary>
/// Serializable so the name and URL pairs can be edited as a list in the inspector.
/// </summary>
[System.Serializable]
public class HyperLinkDetails
{
    public string hyperlinkName;
    public string hyperlinkURL;
}
