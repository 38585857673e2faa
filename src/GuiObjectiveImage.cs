/*
 * Picks the objective picture for a mission number and sizes the GUI texture to match it; several
 * missions share one picture, and some depend on the selected character's team.
 */
using UnityEngine;

//------------------------------------
public class GuiObjectiveImage : GuiObjectContainer
{
  public Texture2D mission1_9 = null;
  public Texture2D mission3_7 = null;
  public Texture2D mission8 = null;
  public Texture2D mission10 = null;
  public Texture2D mission11Light = null;
  public Texture2D mission11Dark = null;
  public Texture2D mission14 = null;
  public Texture2D mission15 = null;
  public Texture2D mission4 = null;
  public Texture2D droid = null;
  public Texture2D trooper = null;

  public GuiTexture image = null;

  //------------------------------------
  public void setObjectiveImage(int mission)
  {
    // Numbers outside 1 to 15 leave the image unchanged; for example, mission 6 shows droid for a
    // separatist character and trooper otherwise.
    switch (mission)
    {
	  case 1:
	  case 9:
		  setTexture(mission1_9);
	  break;

	  case 2:
	  case 5:
	  case 6:
	  case 12:
	  case 13:
	    if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.SEPARATIST)
		{
		  setTexture(droid);
		}
		else
		{
		  setTexture(trooper);
		}
	  break;

	  case 3:
	  case 7:
		  setTexture(mission3_7);
	  break;

	  case 4:
		  setTexture(mission4);
	  break;

	  case 8:
		  setTexture(mission8);
	  break;

	  case 10:
		  setTexture(mission10);
	  break;

	  case 11:
	    if (PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.SEPARATIST)
		{
		  setTexture(mission11Light);
		}
		else
		{
		  setTexture(mission11Dark);
		}
	  break;

	  case 14:
		  setTexture(mission14);
	  break;

	  case 15:
		  setTexture(mission15);
	  break;
    };
  }
  
  //------------------------------------
  private void setTexture(Texture2D texture)
  {
    // Width and height follow the texture's pixel size, so the chosen texture field must be
    // assigned.
    image.texture = texture;
    image.width = texture.width;
    image.height = texture.height;
  }

};
