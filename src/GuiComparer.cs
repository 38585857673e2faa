/*
 * Orders GuiObjects from low to high finalDepth.
 */
using System.Collections.Generic;

public class GuiComparer : IComparer<GuiObject> {
    public int Compare(GuiObject x, GuiObject y) {
		
		// A null sorts before any non-null object, and two nulls compare equal.
		if( x == null )
		{
			if( y == null )
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		else
		{
			if( y == null )
			{
				return 1;	
			}
		}
		
        // For depths 1 and 3 this returns -1, so the depth-1 object comes first.
        if (x.finalDepth < y.finalDepth) {
            return (-1);
        }
        
        if (x.finalDepth > y.finalDepth) {
            return (1);
        }
        
        if (x.finalDepth == y.finalDepth) {
            return (0);
        }
		
		return (0);
    }
}
