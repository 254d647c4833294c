/*
 * Drag-and-drop item whose empty release override keeps the base release handling from running.
 */
#pragma warning disable 0219 // Value assigned but never used

using UnityEngine;

[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class LoungeBraveCardDragDropItem : UIDragDropItem
{
	public BraveLobbyUI m_BraveLobbyUI;
	
	protected override void OnDragDropRelease (GameObject Target)
	{
	}
}
