using UnityEngine;

public class CompletePanel : MonoBehaviour {
    public UILabel bestTime;
    public UILabel wakeTime;
    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Filled on every enable, so the labels show the times of the run that just ended.
    /// </summary>
    void OnEnable()
    {
        wakeTime.text = FormatHelper.FormatTimeString(Player.instance.wakeTime);
        bestTime.text = FormatHelper.FormatTimeString(Player.instance.getBestTime());
    }

	// Update is called once per frame
	void Update () {
	
	}
}
