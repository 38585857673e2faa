using System;

// Summary:
//     Delegate to be fired when GuiConectionPopup closes connection popup.
public delegate void GuiConnectionPopupCallBack();
