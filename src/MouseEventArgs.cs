/*
 * Event data carrying one read-only mouse interaction type, fixed at construction.
 */
using System;

public class MouseEventArgs : EventArgs {
	private MouseInteraction type ;
	
	public MouseEventArgs(MouseInteraction type){
		this.type = type;
	}
	
	public MouseInteraction Type {
		get { return type ;}
	}
}
