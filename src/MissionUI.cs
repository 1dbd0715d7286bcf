using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the mission briefing (one page list per field) and the timed character dialogs.
/// </summary>
public class MissionUI : MonoBehaviour
{
    public int currentPage;
    public int field;
    public int currentInstance;

    [Header("Briefing")]
    public GameObject briefingPanel;
    public Text briefingText;
    /// <summary>
    /// Indexed by field, then by page.
    /// </summary>
    public BriefingPages[] briefings;

    [Header("Dialog")]
    public GameObject dialogPanel;
    public Text dialogText;
    /// <summary>
    /// Indexed by dialog, then by line.
    /// </summary>
    public DialogLines[] dialogs;

    /// <summary>
    /// Shows page currentPage of field; a page with no text shows an empty panel.
    /// </summary>
    public void btnOpenBriefing()
    {
        briefingPanel.SetActive(true);
        briefingText.text = "";
        if (field >= 0 && field < briefings.Length && briefings[field].pages != null)
        {
            if (currentPage >= 0 && currentPage < briefings[field].pages.Length)
            {
                briefingText.text = briefings[field].pages[currentPage];
            }
        }
    }

    public void btnCloseBriefing()
    {
        briefingPanel.SetActive(false);
    }

    /// <summary>
    /// Waits time seconds, then opens the briefing at page of the given field.
    /// </summary>
    public IEnumerator delayset(int page, int field, float time)
    {
        yield return new WaitForSeconds(time);
        currentPage = page;
        this.field = field;
        btnOpenBriefing();
    }

    /// <summary>
    /// Waits delay, shows lines 0 to lines - 1 of the dialog for seconds each, then hides the
    /// dialog panel.
    /// </summary>
    public IEnumerator btnOpenDialog(float delay, int dialog, int lines, float seconds)
    {
        yield return new WaitForSeconds(delay);
        dialogPanel.SetActive(true);
        for (int i = 0; i < lines; i++)
        {
            dialogText.text = "";
            if (dialog >= 0 && dialog < dialogs.Length && dialogs[dialog].lines != null && i < dialogs[dialog].lines.Length)
            {
                dialogText.text = dialogs[dialog].lines[i];
            }
            yield return new WaitForSeconds(seconds);
        }
        dialogPanel.SetActive(false);
    }

    [System.Serializable]
    public struct BriefingPages
    {
        public string[] pages;
    }

    [System.Serializable]
    public struct DialogLines
    {
        public string[] lines;
    }
}
