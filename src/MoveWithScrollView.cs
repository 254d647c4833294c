/*
 * Each frame, copies the local Y position of the first active object in m_SourceList onto this
 * object, so it follows that object vertically. A null entry reached before any active one logs an
 * error and ends that frame's update. When no entry is active, nothing moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveWithScrollView : MonoBehaviour
{
	public const string LOG_SCOPE = "MoveWithScrollView:";
	
	public List<GameObject> m_SourceList;	
	
/////////////////////////////////////////////////////////////////////////////////
// Tool
/////////////////////////////////////////////////////////////////////////////////

// Member running fun on the first frame.
static bool m_IsShowLog = false;

void Start () 
{	
	if (false == CheckGameObject())
	{
		return;
	}
}

private bool CheckGameObject()
{
	string   LOG_SCOPE = "MoveWithScrollView:" + "CheckGameObject:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);	

	if (m_SourceList.Count == 0)
	{
		Debug.LogError(LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
		return false;
	}		
	
	return true;
}

void Update()
{
	string   LOG_SCOPE = "MoveWithScrollView:" + "Update:";
	foreach(GameObject _Obj in m_SourceList)
	{
	  if (_Obj == null)
      {
		Debug.LogError(LOG_SCOPE + "_Obj is null");
		return;
	  }
	  if (_Obj.activeSelf == false)
	  {
		continue;
	  }
	  float PosY = _Obj.transform.localPosition.y;	  
	  UIHelper.SetUIPositionY(gameObject, PosY);
	  // Only the first active entry is used; later entries are ignored.
	  return;
	}
}	
}
