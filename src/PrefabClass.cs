/*
 * Drives one character tile in a Unity UI: it keeps a left character (nativecharacter) and a right
 * character (userchar), shows them in a child Text, and toggles the tile's Button, Image sprite
 * and active state. Other code wires each tile through setreference, setRefClass and the sprite
 * setters before calling the show and hide methods. The cached currenttext is filled in Start, by
 * gettextref, or by the methods that look it up again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabClass : MonoBehaviour {


	public int number;
	GameObject go;
	public GameObject connectedGo;
	public bool inputorkey;
	//LEFT CHARACTER
	public string nativecharacter;
	/// <summary>
	/// usercharacter is the right character
	/// </summary>
	public string userchar;
	/// <summary>
	/// The connectedcharacter is depreciated. Use the connectedClass.userchar to get the right characters
	/// </summary>
	public char Connectedcharacter;
	public PrefabClass connectedClass;
	public PrefabClass permenentconnection;
	Text currenttext;
	Text connectedtext;
	public bool connected;
	public bool visible=true;
	Sprite backGroundSprite;
	public Sprite invisibleSprite;
	public Sprite normalBackgroundSprite;


	// Use this for initialization
	void Start () {
		// changetoinvisible, changetovisible, showText, solveInputBox and changeTextColor use this
		// cached Text without looking it up, so Start or gettextref must run before them.
		currenttext = this.gameObject.GetComponentInChildren<Text> ();
		SetCurrentTextBestFit ();
	}
	
	public void changeFontColorToWhite(){
		currenttext = this.gameObject.GetComponentInChildren<Text> ();
		currenttext.resizeTextForBestFit = true;
	}

	public void setreference(GameObject gotemp){
		go = gotemp;
	}
		
	public void changeTextColor(Color color){
		currenttext.color = color;
	}

	public void ChangeTextToCustomColor(Color32 color)
	{
		// This looks the Text up again and checks for null, so it can run before Start.
		currenttext = this.gameObject.GetComponentInChildren<Text>();
		if (currenttext != null)
            currenttext.color = color;
	}

	public void setNormalBackground(Sprite sprite)
	{
		normalBackgroundSprite = sprite;
	}

	public void changeToNormalBackground()
	{
		// GetComponentInChildren checks this object before its children, so this can hit the
		// button's own Image.
		this.gameObject.GetComponentInChildren<Image>().sprite = normalBackgroundSprite;
	}

	public void gettextref(Text t){
		currenttext = t;
	}
	/// <summary>
	/// depreciated
	/// </summary>
	public void destroyprefab(){
		Destroy (go);
		Destroy (this.gameObject);
	}
	public void changetoinvisible(){
		visible = false;
		Debug.Log ("bnack ground is null");


		// Hiding clears the text and blocks clicks but leaves the GameObject active;
		// changetovisible restores the text from nativecharacter.
		currenttext.text = string.Empty;
		this.gameObject.GetComponent<Button> ().interactable = false;

	}
	public void changetovisible()
	{
		this.gameObject.SetActive (true);
		this.gameObject.GetComponentInChildren<Image> ().sprite = normalBackgroundSprite;
		currenttext.text = nativecharacter;
		changeToNormalBackground();
		this.gameObject.GetComponent<Button> ().interactable = true;
	}

	public void setActiveTrue()
	{
		this.gameObject.SetActive (true);
	}
	public void setActiveFalse()
	{
		this.gameObject.SetActive (false);
	}
	public void inActivate(){
		// This disables the Button component itself, whereas isActive reads only interactable, so
		// isActive can still return true after this.
		this.gameObject.GetComponent<Button> ().enabled = false;
	}
	public void Activate(){

		this.gameObject.GetComponent<Button> ().enabled = true;
	}
	public void setReferenceNormalBackground(Sprite sprite)
	{
		normalBackgroundSprite = sprite;
	}
	public void setReferenceInvisibleBackground(Sprite sprite)
	{
		invisibleSprite = sprite;
	}

	public bool isActive(){
		return this.gameObject.GetComponent<Button> ().interactable;
	}
	public void showText()
	{
		// The chained assignment copies the left character into both userchar and the shown text;
		// for example, nativecharacter "A" makes both "A".
		this.currenttext.text = this.userchar = this.nativecharacter;
	}
	public void setRefClass(PrefabClass pclass){
		connectedClass = pclass;
	}
	public void PlayJumpAnimation(PrefabClass objPre)
	{
		// This plays on the tile passed in, not on this one, and needs that tile's Animation to
		// hold a clip with this name.
		objPre.GetComponent<Animation> ().Play ("JumpAnimation_4");
		objPre.setActiveTrue ();
	}

	public void playKeybrdAnimation(PrefabClass objPRe)
	{
		objPRe.GetComponent<Animator> ().SetTrigger ("Pressed");
	}

	public void changeBackGroundSprite(Sprite sprite)
	{
	}

	public void setnativetextchar(string c){
		nativecharacter = c;
	}
	public void setreferencedtextChar(string c){
		nativecharacter = c;
	}
	public void changeWidth(RectTransform rectTransform,float width)
	{
		RectTransform rt = GetComponent<RectTransform>();
		rt.SetWidth(CustomButton_Data.keybordKeyWidth);
	}
	public void changetext(string c){
		currenttext = this.gameObject.GetComponentInChildren<Text> ();
		// The given string becomes both userchar and the shown text.
		userchar = currenttext.text=c;
	}
	public void solveInputBox(){
		currenttext.text = this.userchar = this.nativecharacter;
	}

	void SetCurrentTextBestFit()
	{
		if (currenttext != null) {
			// Best fit lets the font shrink so the character fits the tile.
			currenttext.resizeTextForBestFit = true;
		}
	}
}
