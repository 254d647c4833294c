/*
 * Static helpers for NGUI-based Unity UI: creating prefab instances under the main camera or a
 * given parent, finding components in a GameObject hierarchy, and setting position, scale, widget
 * size, colors and enabled state. Creation goes from AutoCreatePrefabInCamera to
 * GetPrefabInCamera, and on a miss to CreatePrefabInCamera and then CreatePrefab. CreatePrefab
 * loads from Resources or the asset-bundle loader, strips the clone suffix, parents the instance
 * and applies the default font held by Main. The color and enable helpers build on each other:
 * EnableUIButtonAndColor toggles the button, then tints its sprite and label white or
 * half-transparent. The only shared state is the public static colors.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIHelper
{
	/// <summary>
	/// Prefix for error messages logged by this class; CreatePrefab extends it with its own method
	/// name.
	/// </summary>
	private const string LOG_SCOPE = "UIHelper:";
	private const bool m_IsShowLog = false;

    /// <summary>
    /// White at half alpha; ChangeColor(GameObject, bool) uses it as the dimmed look for disabled
    /// controls.
    /// </summary>
    public static Color m_Translucent = new Color(1.0f, 1.0f, 1.0f, 0.5f);
    public static Color m_DefaultColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Opaque red built from 0–255 byte components and converted to a float Color on assignment.
    /// </summary>
    public static Color m_ColorRad = new Color32(255, 0, 0, 255);	

	/// <summary>
	/// Looks the name up under the main camera's transform and returns null both when there is no
	/// main camera and when nothing matches.
	/// </summary>
	public static GameObject GetPrefabInCamera(string PrefabName) {
		if(!Camera.main) {
			Debug.LogError(LOG_SCOPE + "GetPrefabInCamera , Camera.main == null");
			return null;
		}
		
		Transform _Transform = Camera.main.transform.FindChild(PrefabName);
		if(_Transform != null){
			return _Transform.gameObject;
		}
		else{
			return null;
		}
	}


	/// <summary>
	/// Reuses an existing instance so repeated calls don't stack duplicates. A previous instance is
	/// found only if its name, after CreatePrefab strips "(Clone)", equals PrefabName.
	/// </summary>
	public static GameObject AutoCreatePrefabInCamera(string PrefabName){
		GameObject _GameObject = GetPrefabInCamera(PrefabName);
		if (_GameObject == null){
			return CreatePrefabInCamera(PrefabName);
		}
		else{
			return _GameObject;
		}
	}

	/// <summary>
	/// Passes false for IsResourcesLoad, so camera-parented prefabs always come from the
	/// asset-bundle loader.
	/// </summary>
	public static GameObject CreatePrefabInCamera(string PrefabName){
		if(!Camera.main) {
			Debug.LogError(LOG_SCOPE + "CreatePrefabInCamera , Camera.main == null");
			return null;
		}

		return CreatePrefab(PrefabName, Camera.main.transform.gameObject,false);
	}

	/// <summary>
	/// Returns null, after logging, when the parent is missing, the Resources asset is missing or
	/// instantiation yields no GameObject. Otherwise it returns the instance parented under Parent
	/// with unit local scale.
	/// </summary>
	public static GameObject CreatePrefab(string PrefabName, GameObject Parent,bool IsResourcesLoad) {
		string _LOG_SCOPE = LOG_SCOPE + "CreatePrefab:";
		
		if(!Parent) {
			Debug.LogError(_LOG_SCOPE + "!Parent");
			return null;
		}

		GameObject _UIPrefab = null;
		if(IsResourcesLoad){
			UnityEngine.Object _Object = Resources.Load(PrefabName);
			if (!_Object){
				Debug.LogError(_LOG_SCOPE + "_Object == null");
				return null;
			}
			_UIPrefab = UnityEngine.Object.Instantiate(_Object) as GameObject;
		}else{
			_UIPrefab = AssetBundleManager.GetInstance().GetUIAssetBundleLoader().CreateGameObject(PrefabName);
		}
		
		if (_UIPrefab == null)
		{			
			Debug.LogError(_LOG_SCOPE + "_UIPrefab == null");		
			return null;
		}
		
		// Instantiate appends "(Clone)" to the name; removing it lets GetPrefabInCamera find the
		// instance by the plain prefab name.
		_UIPrefab.name = _UIPrefab.name.Replace("(Clone)", string.Empty);
		_UIPrefab.transform.parent = Parent.transform;
		_UIPrefab.transform.localScale = Vector3.one;
		_UIPrefab.transform.localPosition = Vector3.one;

		// Only labels that already use a TrueType font get the default font, so bitmap-font labels
		// keep theirs; the true argument includes inactive children.
		if (Main.GetInstance().DefaultFont != null){
			UILabel[] _UILabels = _UIPrefab.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < _UILabels.Length; i++){
				if (_UILabels[i].trueTypeFont != null){
					_UILabels[i].trueTypeFont = Main.GetInstance().DefaultFont;
				}
			}
		}
		return _UIPrefab;
	}

	/// <summary>
	/// Unity's overloaded bool test also treats already-destroyed objects as missing, so they are
	/// skipped.
	/// </summary>
	public static void DestroyObject(GameObject Obj)
	{
		if(!Obj) {
			return;
		}
		
		if (Obj != null)
		{
			NGUITools.Destroy(Obj);
		}
	}
		
	/// <summary>
	/// Children are gathered first and destroyed in a second pass. If destroying a child detaches
	/// it at once, the later indices stay valid.
	/// </summary>
	public static void DestoryChilds(GameObject Obj)
	{
		if(!Obj) {
			return;
		}
		
		int _ChildsCount = Obj.transform.childCount;
		ArrayList _Gos = new ArrayList();
		for (int i = 0; i < _ChildsCount; ++i)
		{
			_Gos.Add(Obj.transform.GetChild(i).gameObject);
		}
		
		for (int j = 0; j < _ChildsCount; ++j)
		{
			NGUITools.Destroy(_Gos[j] as GameObject);
		}
	}

	/// <summary>
	/// NGUITools.AddChild instantiates the template under the template's own parent, so UIObject
	/// must have a parent. Local position and scale are copied, and the copy is activated so a
	/// hidden template still yields a visible clone.
	/// </summary>
	public static GameObject CloneUIObject(GameObject UIObject){
		GameObject _NewUIObject = NGUITools.AddChild(UIObject.transform.parent.gameObject, UIObject);
		_NewUIObject.transform.localPosition = UIObject.transform.localPosition;
		_NewUIObject.transform.localScale    = UIObject.transform.localScale;
		_NewUIObject.SetActive(true);
		return _NewUIObject;
	}

	public static GameObject CloneUIObject(Component UIComponent){
		return CloneUIObject(UIComponent.gameObject);
    }

	static public T GetComponent<T>(GameObject Target) where T : Component
	{
		if(Target == null) {
			return null;
		}
		
		return Target.GetComponent<T>();
	}

	/// <summary>
	/// Depth-first, pre-order search that checks the node itself before its children and returns
	/// the first match. The starting object itself can therefore match.
	/// </summary>
	static private Transform SearchHierarchyByName(Transform current, string name)
	{        
		if(current.name == name) {
			return current;
		}
		
		for(int i = 0; i < current.childCount; ++i){
            Transform found = SearchHierarchyByName(current.GetChild(i), name);
			
            if (found != null)
            {
                return found;
            }
        }
		
        return null;
	}

	/// <summary>
	/// Searches the whole subtree, whereas GetChildComponentWithName uses FindChild on Target's
	/// transform.
	/// </summary>
	static public T SearchChildComponentWithName<T>(GameObject Target, string ChildName) where T : Component
	{
		if(Target == null) {
			return null;
		}

		Transform _Transform = SearchHierarchyByName(Target.transform, ChildName);
		if (_Transform == null) {
			return null;
		}
		
		return _Transform.GetComponent<T>();
	}

	static public T GetChildComponentWithName<T>(GameObject Target, string ChildName) where T : Component
	{
		if(Target == null) {
			return null;
		}
		
		Transform _Transform = Target.transform.FindChild(ChildName);
		if (_Transform == null) {
			return null;
		}
		
		return _Transform.GetComponent<T>();
	}

	/// <summary>
	/// nChildIndex must lie in 0..childCount-1; GetChild throws for other values instead of
	/// returning null.
	/// </summary>
	static public T GetChildComponentWithIndex<T>(GameObject Target, int nChildIndex) where T : Component
	{
		if(Target == null) {
			return null;
		}
		
		Transform _Transform = Target.transform.GetChild(nChildIndex);
		if (_Transform == null) {
			return null;
		}
		
		return _Transform.GetComponent<T>();
	}

	static public GameObject GetChildComponentWithName(GameObject Target, string ChildName)
	{
		if(Target == null) {
			return null;
		}
		
		Transform _Transform = Target.transform.FindChild(ChildName);
		if (_Transform == null) {
			return null;
		}
		
		return _Transform.gameObject;
	}

	static public GameObject GetChildComponentWithIndex(GameObject Target, int nChildIndex)
	{
		if(Target == null) {
			return null;
		}
		
		Transform _Transform = Target.transform.GetChild(nChildIndex);
		if (_Transform == null) {
			return null;
		}
		
		return _Transform.gameObject;
	}

	/// <summary>
	/// Starts at the parent, not Target itself, and climbs one level per loop. It returns the first
	/// ancestor that has a T, or null after passing the root.
	/// </summary>
	static public T GetParentComponent<T>(GameObject Target) where T : Component
	{
		if(Target == null) {
			return null;
		}
		
		Transform	_Transform = Target.transform;

		while(true) {
			Transform _ParentTransform = _Transform.transform.parent;
			if(_ParentTransform == null) {
				return null;
			}
			
			T _Obj = _ParentTransform.GetComponent<T>();
			if(_Obj != null) {
				return _Obj;
			}
			else{
				_Transform = _ParentTransform;
			}
		}
	}

	static public void SetPosition(GameObject TargetObj, GameObject Obj){
		if(TargetObj && Obj) {
			Obj.transform.position = TargetObj.transform.position;
		}
	}

	/// <summary>
	/// Changes only x and y of the local position; z is kept.
	/// </summary>
	static public void SetUIPosition(GameObject CurrentObj, float fPosX, float fPosY){
		if(null == CurrentObj){
			return;
		}
		Vector3 _Position = CurrentObj.transform.localPosition;
		_Position.x = fPosX;
		_Position.y = fPosY;
		CurrentObj.transform.localPosition = _Position;
	}

	static public void SetUIPositionX(GameObject CurrentObj, float fX){
		if(null == CurrentObj){
			return;
		}
		Vector3 _Position = CurrentObj.transform.localPosition;
		_Position.x = fX;
		CurrentObj.transform.localPosition = _Position;
	}

	static public void SetUIPositionY(GameObject CurrentObj, float fY){
		if(null == CurrentObj){
			return;
		}
		Vector3 _Position = CurrentObj.transform.localPosition;
		_Position.y = fY;
		CurrentObj.transform.localPosition = _Position;
	}
	
	static public void SetPicUISizeX(UIWidget CurrentObj, int nX){
		if(null == CurrentObj){
			return;
		}
		CurrentObj.width = nX;
	}
	
	static public void SetPicUISizeY(UIWidget CurrentObj, int nY){
		if(null == CurrentObj){
			return;
		}
		CurrentObj.height = nY;
	}
	
	/// <summary>
	/// Sets the widget's pixel dimensions, unlike SetUISize, which changes the transform scale.
	/// </summary>
	static public void SetPicUISize(UIWidget CurrentObj, int nX, int nY){
		if(null == CurrentObj){
			return;
		}
		CurrentObj.width  = nX;
		CurrentObj.height = nY;
	}

	/// <summary>
	/// Writes the local scale; the variable name notwithstanding, position is untouched and z is
	/// kept.
	/// </summary>
	static public void SetUISizeX(GameObject CurrentObj, float fX){
		if(null == CurrentObj){
			return;
		}
		Vector3 _Position = CurrentObj.transform.localScale;
		_Position.x = fX;
		CurrentObj.transform.localScale = _Position;
	}
	
	static public void SetUISizeY(GameObject CurrentObj, float fY){
		if(null == CurrentObj){
			return;
		}
		Vector3 _Position = CurrentObj.transform.localScale;
		_Position.y = fY;
		CurrentObj.transform.localScale = _Position;
	}

	static public void SetUISize(GameObject CurrentObj, float fX, float fY){
		if(null == CurrentObj){
			return;
		}
		Vector3 _Position = CurrentObj.transform.localScale;
		_Position.x = fX;
		_Position.y = fY;
		CurrentObj.transform.localScale = _Position;
	}

	/// <summary>
	/// Expects the button's label to be its first child; a button with no children makes GetChild
	/// throw.
	/// </summary>
	static public void SetButtonLabel(UIButton Btn, string sLabel){
		if(Btn == null){
			return;
		}
		UILabel Lab = GetChildComponentWithIndex<UILabel>(Btn.gameObject,0);
		if(Lab == null){
			return;
		}
		Lab.text = sLabel;
	}
	
	/// <summary>
	/// Fisher–Yates shuffle in place. Random.Range with ints excludes the upper bound, so with
	/// Count 3 the first step swaps index 0 with 0, 1 or 2, and the last step can only swap with
	/// itself.
	/// </summary>
	static public void ShuffleList<T>(List<T> TargerList) {
		for(int i = 0; i < TargerList.Count; i++) {
			T _Temp = TargerList[i];
			int _RandomNumber = UnityEngine.Random.Range(i, TargerList.Count);
			TargerList[i] = TargerList[_RandomNumber];
			TargerList[_RandomNumber] = _Temp;
		}
	}

	/// <summary>
	/// Scans NGUI's global toggle list and switches on the first other toggle in the same group
	/// that is currently off, then stops.
	/// </summary>
	static public void ResetToggle(UIToggle F_UIToggle){	
		if(F_UIToggle == null){
			Debug.LogError("F_UIToggle == null");
			return;
		}
		int Count = UIToggle.list.size;
		for(int i = 0; i < Count; i++){
			UIToggle toggle = UIToggle.list[i];
			
			if (toggle != F_UIToggle && toggle.group == F_UIToggle.group){
				if (toggle.value == false){
					toggle.value = true;
					break;
				}
			}
		}
	}	

	static public void ClickToggle(UIToggle F_UIToggle){	
		if(F_UIToggle == null){
			Debug.LogError("F_UIToggle == null");
			return;
		}
		F_UIToggle.value = true;
	}

	/// <summary>
	/// An empty Pic hides both the GameObject and the sprite component. The sprite name and
	/// pixel-perfect sizing are applied only when the name actually changes.
	/// </summary>
	static public void ChangePicAndMakePixelPerfect(UISprite Sprite, string Pic, bool IsMakePixelPerfect = true)
	{
		string _LOG_SCOPE = "UIHelper:ChangePicAndMakePixelPerfect, ";
		if(Sprite == null){
			Debug.LogError(_LOG_SCOPE + "Sprite == null");
			return;
		}
		
		// Scale is saved here because MakePixelPerfect runs on the sprite; the saved scale is put
		// back afterwards.
		Vector3 TempSize = Sprite.gameObject.transform.localScale;
		if (Pic == string.Empty){
			Sprite.gameObject.SetActive(false);
			Sprite.enabled = false;
		}
		else{
			Sprite.gameObject.SetActive(true);
			Sprite.enabled = true;
		}
		if(Sprite.spriteName != Pic){
			Sprite.spriteName = Pic;
			if (IsMakePixelPerfect == true){
				Sprite.MakePixelPerfect();		
				Sprite.gameObject.transform.localScale = TempSize;
			}
		}
		
		// Keeping the button's normal sprite in step stops NGUI's button state changes from
		// showing the old picture.
		UIButton _Btn = Sprite.GetComponent<UIButton>();
		if(_Btn != null){
			_Btn.normalSprite = Pic;
		}
	}
	
	static public void ChangeColor(UISprite Sprite, byte r, byte g, byte b, byte a) {
		ChangeColor(Sprite, new Color32(r,g,b,a));
	}

	/// <summary>
	/// Sprite must be non-null. Setting the button's defaultColor keeps NGUI's hover and press
	/// transitions returning to the new color instead of the old one.
	/// </summary>
	static public void ChangeColor(UISprite Sprite, Color NewColor) {
		Sprite.color = NewColor;
		
		UIButton Btn = Sprite.GetComponent<UIButton>();
		if(Btn != null) {
            Btn.defaultColor = NewColor;
		}
	}

	/// <summary>
	/// Tints the UISprite and the UILabel on the same object, whichever exist: true gives opaque
	/// white, false gives m_Translucent.
	/// </summary>
	static public void ChangeColor(GameObject Obj, bool IsWhite)
	{
		UISprite _Sprite = Obj.GetComponent<UISprite>();
		if (_Sprite)
		{
			if (IsWhite)
			{
				ChangeColor(_Sprite,Color.white);
			}
			else
			{
				ChangeColor(_Sprite,m_Translucent);
			}
		}

		
		UILabel _Label = Obj.GetComponent<UILabel>();
		if (_Label)
		{
			if (IsWhite)
			{
				ChangeColor(_Label,Color.white);
			}
			else
			{
				ChangeColor(_Label,m_Translucent);
			}
		}
	}

	static public void ChangeColor(UILabel Obj, byte r, byte g, byte b, byte a) {
		ChangeColor(Obj, new Color32(r, g, b, a));
	}
	
	static public void ChangeColor(UILabel Obj, Color NewColor) {
		Obj.color = NewColor;
	}

	/// <summary>
	/// Logs an error when the object has no UIButton; Obj itself must be non-null.
	/// </summary>
	static public void EnableUIButton(GameObject Obj, bool Enabled)
	{
		UIButton _UIButton = Obj.GetComponent<UIButton>();
		if (_UIButton)
		{
            _UIButton.enabled = Enabled;    
		}
		else
		{
			Debug.LogError("_UIButton == null");
		}	
	}
	
	static public void EnableUIButtonAndColor(GameObject Obj, bool Enabled)
	{
		EnableUIButton(Obj,Enabled);	
		ChangeColor(Obj,Enabled);	
	}
	
	static public void EnableBoxCollider(GameObject Obj, bool Enabled)
	{
		BoxCollider _BoxCollider = Obj.GetComponent<BoxCollider>();
		if (_BoxCollider)
		{
			_BoxCollider.enabled = Enabled;
		}
	}
	
	static public void EnableUIToggle(GameObject Obj, bool Enabled)
	{
		UIToggle _UIToggle = Obj.GetComponent<UIToggle>();
		if (_UIToggle)
		{
            _UIToggle.enabled = Enabled;
		}
	}
	
	static public void EnableLongPressButtonEventDelegate(GameObject Obj, bool Enabled)
	{
		LongPressButtonEventDelegate _LongPressButtonEventDelegate = Obj.GetComponent<LongPressButtonEventDelegate>();
		if (_LongPressButtonEventDelegate)
		{
			_LongPressButtonEventDelegate.enabled = Enabled;
		}		
	}
	
	static public void EnableLongPressButtonEventDelegateAndColor(GameObject Obj, bool Enabled)
	{
		EnableLongPressButtonEventDelegate(Obj,Enabled);	
		ChangeColor(Obj,Enabled);	
	}
	
	/// <summary>
	/// Moves the object off-screen instead of deactivating it, so its components keep running.
	/// UsePositionShowUI returns it to the local origin, not to its previous position.
	/// </summary>
	static public void UsePositionHideUI(GameObject Obj)
	{
		if (Obj)
		{
			Obj.transform.localPosition = new Vector3(0.0f,10000.0f,0.0f);
		}
	}

	static public void UsePositionShowUI(GameObject Obj)
	{
		if (Obj)
		{
			Obj.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		}
	}

	/// <summary>
	/// Toggle direction reverses the tween on each play, and EnableThenPlay activates a disabled
	/// target before playing.
	/// </summary>
	static public void AddUIPlayTweenComponent(GameObject GameObj, GameObject TargetObj,  EventDelegate.Callback OnFinishCallbackFunction)
	{
		UIPlayTween _UIPlayTween = GameObj.AddComponent<UIPlayTween>();
		_UIPlayTween.tweenTarget = TargetObj;
		_UIPlayTween.playDirection = AnimationOrTween.Direction.Toggle;
		_UIPlayTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		AddEventDelegate(_UIPlayTween.onFinished, OnFinishCallbackFunction);
	}

	/// <summary>
	/// The BoxCollider, Box_X by Box_Y and one unit deep, is what NGUI's event system hits. Without
	/// it the added UIButton would get no clicks.
	/// </summary>
	static public void AddUIButtonComponent(GameObject GameObj, EventDelegate.Callback OnClickCallbackFunction, float Box_X, float Box_Y){
		if(GameObj == null){
			Debug.LogError("GameObj == null");
			return;
		}

		BoxCollider _BoxCollider = GameObj.AddComponent<BoxCollider>();
		_BoxCollider.size = new Vector3(Box_X,Box_Y,1.0f);
		
		UIButton _UIButton = GameObj.AddComponent<UIButton>();
		AddEventDelegate(_UIButton.onClick,OnClickCallbackFunction);
	}
	
	/// <summary>
	/// Adds a fade from fully transparent to opaque; the duration is left at TweenAlpha's default.
	/// </summary>
	static public void AddTweenAlphaComponent(GameObject GameObj)
	{		
		TweenAlpha _TweenAlpha = GameObj.AddComponent<TweenAlpha>();
		_TweenAlpha.from = 0.0f; 
		_TweenAlpha.to 	 = 1.0f; 
	}

	static public void AddEventDelegate(List<EventDelegate> list, EventDelegate.Callback callback)
	{
		EventDelegate.Add(list, callback);
	}
	
	static public void RemoveEventDelegate(List<EventDelegate> list, EventDelegate.Callback callback)
	{
		EventDelegate.Remove(list, callback);
	}
    /// <summary>
    /// Children are ordered by name, then laid out. The grid must have a parent, because that
    /// parent is queried for a scroll view.
    /// </summary>
    static public void UIGridRePosition(UIGrid F_UIGrid)
    {
		F_UIGrid.sorting = UIGrid.Sorting.Alphabetic;
        F_UIGrid.Reposition();
		UIScrollView _UIScrollView = F_UIGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		if(_UIScrollView){
			// When the grid does not hide inactive children, every child is activated before the
			// scroll view resets, so its bounds include them.
			if (F_UIGrid.hideInactive == false){
				for (int i = 0; i < F_UIGrid.transform.childCount; i++){
					F_UIGrid.transform.GetChild(i).gameObject.SetActive(true);
				}
			}
			_UIScrollView.ResetPosition();
		}
		AutoActive _AutoActive = F_UIGrid.GetComponent<AutoActive>();
		if(_AutoActive){
			_AutoActive.ReflashUI();
		}
    }

    static public void UIScrollViewScroll(UIScrollView F_UIScrollView, float Value)
    {
        if (F_UIScrollView)
        {
            // Sends a press and release to the scroll view before passing Value to Scroll.
            F_UIScrollView.Press(true);
            F_UIScrollView.Press(false);
            F_UIScrollView.Scroll(Value);
        }
        else
        {
            Debug.LogError("UIScrollViewScroll F_UIScrollView == null");
        }
    }
}
