/*
 * GuiObject that owns a depth-sorted child list and drives its children from its own GuiDraw. It
 * pre-draws them in reverse order, re-sorts if any depth changed, hit-tests them in list order,
 * then draws and post-draws them in reverse order. Children add and remove themselves through
 * RegisterObject and UnregisterObject.
 */
using UnityEngine;
using System.Collections.Generic ;

public class GuiObjectContainer : GuiObject 
{
	// could be private, just left in case of debuging
	
	protected List<GuiObject> guiObjects = new List<GuiObject>();
	
	public GuiObject[] Children
	{
		get
		{
			return guiObjects.ToArray();
		}
	}
	
	
	static GuiComparer comparer = new GuiComparer();
	
	public override void GuiDraw()
	{
		base.GuiDraw();
		
		int childCount = guiObjects.Count;
		bool checkSort = false;
		for(int i= childCount - 1 ; i >-1;i--) // Calculate the posible new depths
		{
			if(guiObjects[i].visible == false ||  guiObjects[i].enabled == false) continue;
			if(guiObjects[i].finalDepth != guiObjects[i].depth)
			{
				checkSort = true;
			}	
			
			guiObjects[i].GuiPreDraw();
		}
		
		if(checkSort)
			SortChildren();
		
		
		childCount = guiObjects.Count;
		// Mouse checks walk the list from the start and drawing from the end, so the first child
		// checked is the last drawn, on top of its siblings.
		for(int i= 0 ; i < guiObjects.Count;i++)
		{
			if(guiObjects[i].visible == false ||  guiObjects[i].enabled == false) continue;
			
			guiObjects[i].CheckMouseInput();
		}
				
		childCount = guiObjects.Count;
		for(int i= childCount - 1 ; i >-1;i--)
		{
			if(guiObjects[i].visible == false ||  guiObjects[i].enabled == false) continue;
			
			guiObjects[i].GuiDraw();
			guiObjects[i].GuiPostDraw();
		}
	}
	
	
	public void RegisterObject(GuiObject child)
	{		
		// Rejects duplicates and the container itself; each change re-sorts with GuiComparer.
		if(guiObjects.IndexOf(child)==-1 && child != this)
		{
			guiObjects.Add(child);
			
			SortChildren();
		}
	}
	
	public void UnregisterObject(GuiObject child)
	{		
		
		if(guiObjects.IndexOf(child)>-1 && child != this)
		{
			guiObjects.Remove(child);
			
			SortChildren();
		}
	}
	
	public void SortChildren()
	{
		guiObjects.Sort(comparer);
	}
	
	
	public void SetVisibleToTrue(string id)
	{
		if(name == id)
		{
			visible = true;
		}
	}
	
	public void SetVisibleToFalse(string id)
	{
		if(name == id)
		{
			visible = false;
		}
	}
}
