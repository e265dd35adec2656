using UnityEngine;
using UnityEngine.UI;

public class GlobalErrorHandler : MonoBehaviour
{
    public GameObject ErrorPanel;
    public Text ErrorDescription;

    // subscribe to the static log event
    void Start()
    {
        Application.logMessageReceived += OnLogMessageReceived;
    }

    // unsubscribe when the scene that holds the handler goes
    void OnDestroy()
    {
        Application.logMessageReceived -= OnLogMessageReceived;
    }

    // method that gets called on each debug statement
    void OnLogMessageReceived(string condition, string stacktrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            ErrorDescription.text = condition + "STACK: " + stacktrace;
            ErrorPanel.SetActive(true);
        }
    }

    public void OnConfirmClick()
    {
        ErrorPanel.SetActive(false);
    }
}
