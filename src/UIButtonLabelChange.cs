/*
 * Sets a label's text from the current language's entry whenever LanguageChange is broadcast or
 * UpdateLabel is called, and sets its bitmap font too unless customizedfont is set.
 */
using UnityEngine;

public class UIButtonLabelChange : MonoBehaviour {

	public int gameObjectID;
	public int labelID;
	public UILabel label;
	public bool customizedfont;

	private PlayerDatabase playerDB;
	private LanguageDatabase languageDB;
	private LabelText labelTextData;

	void Awake()
	{
		Messenger.AddListener("LanguageChange", LanguageChange);
		languageDB = LanguageDatabase.GetInstance();
		playerDB = PlayerDatabase.GetInstance();
	}
	
	void LanguageChange () {
		// A gameObjectID of -1 opts the label out; a missing entry leaves text and font as they
		// were.
		if (gameObjectID != -1) {
						languageDB = LanguageDatabase.GetInstance ();
            labelTextData = languageDB.FindLabelTextByID(gameObjectID, labelID);
            if (labelTextData == null)
            {
                return;
            }
						label.text = labelTextData.labelText;
			
			           if(!customizedfont)
			           {
							label.bitmapFont = languageDB.Language_Font ().GetComponent<UIFont> ();
			           }
				
				
				} 
		}

    public void UpdateLabel() {
        LanguageChange();
    }
}
