/*
 * Container component for the options menu; it stores itself in instance on Awake.
 */
using UnityEngine;

public class GuiMenuOptions : GuiObjectContainer
{
  public GuiMenuOptions instance = null;
  
  //------------------------------
  void Awake()
  {
    instance = this;
  }

  //------------------------------
  protected override void Start()
  {
    base.Start();
  }
};
