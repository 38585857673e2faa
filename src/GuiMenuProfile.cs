/*
 * Container component for the profile menu; it stores itself in instance on Awake.
 */
using UnityEngine;

public class GuiMenuProfile : GuiObjectContainer
{
  public GuiMenuProfile instance = null;
  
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
