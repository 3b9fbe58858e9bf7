/*
 * Checks Unity's internet reachability every frame, showing NetworkPanel while offline and storing
 * the result so other scripts can ask getNetworkStatus before making network calls.
 */
using UnityEngine;

public class NetworkChecker : MonoBehaviour
{
    public GameObject NetworkPanel;
    bool status;

    private void Update() {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            NetworkPanel.SetActive(true);
            this.setNetworkStatus(false);
        }else{
            NetworkPanel.SetActive(false);
            this.setNetworkStatus(true);
        }
    }

    public void setNetworkStatus(bool _status)
    {
        this.status = _status;
    }
    public bool getNetworkStatus()
    {
        return this.status;
    }
}
