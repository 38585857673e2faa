using System;

// Summary:
//     Delegate to be fired when the Tutorial puspup closes.
public delegate void GuiTutorialCallBack();
