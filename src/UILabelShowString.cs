/*
 * Sets the sibling UILabel's text once, at Start, to StringTranslator's text for KEY; without a
 * UILabel it logs the object's name and stops.
 */
using UnityEngine;

public class UILabelShowString : MonoBehaviour 
{
    private const string LOG_SCOPE = "UILabelShowString";

    public string KEY = string.Empty;

    void Start()
    {
        UILabel _UILabel = GetComponent<UILabel>();
        if (_UILabel == null)
        {
            UnityEngine.Debug.LogError("UILabelShowStringStart , _UILabel == null, Name:" + gameObject.name);
            return;
        }
        _UILabel.text = StringTranslator.GetText(KEY);
    }

	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
