/*
 * Fades a menu container in and out with its AnimColorFromTo component, recoloring child objects
 * for the selected character's team before each show.
 */
using System;
using UnityEngine;

public class GuiMenuSelection : GuiObjectContainer
{
  private AnimColorFromTo	animColor = null;

  //-------------------------------
  void Awake()
  {
    animColor = (AnimColorFromTo) gameObject.GetComponent(typeof(AnimColorFromTo));
    visible = false;
  }

  //-------------------------------
  public void Show(System.Object sender, int num)
  {
    Show();
  }

  //-------------------------------
  public void Show()
  {
    colorizeGUI();
    // Cancels a pending OnHidden from an earlier Hide, so a quick Hide followed by Show does not
    // end with the menu invisible.
    CancelInvoke("OnHidden");
    visible = true;
    animColor.goToColor(animColor.name);
    Invoke("OnShown", animColor.animDurationTo);
  }

  //-------------------------------
  public void Hide()
  {
    animColor.comeFromColor(animColor.name);
    // Visibility is switched off only after the fade-out duration has elapsed.
    Invoke("OnHidden", animColor.animDurationFrom);
  }

  //-------------------------------
  private void OnShown()
  {
  }

  //-------------------------------
  private void colorizeGUI()
  {
    BroadcastMessage("setTeamColor", 
		     PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter),
		     SendMessageOptions.DontRequireReceiver);
  }

  //-------------------------------
  private void OnHidden()
  {
    visible = false;
  }
  
};
