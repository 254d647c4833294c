using UnityEngine;
using EntityLibrary;
using APIResult;

/// <summary>
/// Basic example of drag & drop functionality.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class TeamBraveCardDragDropItem : UIDragDropItem
{
    /// <summary>
    /// Assigned outside this script; nothing in this class reads it.
    /// </summary>
    public BraveLobbyUI m_BraveLobbyUI;
	
	// Called when the item is dropped outside of the DragAndDropRoot component
	protected override void OnDragDropRelease (GameObject Target)
    {
    }
}
