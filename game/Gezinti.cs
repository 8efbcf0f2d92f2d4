/*
 * Navigation buttons. Each method loads one scene, either by a name set on the component (menu,
 * history, Settings, howToPlay, onlineScene) or by a fixed scene name.
 */
using UnityEngine;

[System.Serializable]
public class Gezinti : MonoBehaviour
{
	public string menu;
	public string history;
	public string Settings;
	public string howToPlay;
	public string onlineScene;

	/// <summary>
	/// back loads the scene named in the Settings field.
	/// </summary>
	public virtual void  back (){Application.LoadLevel(Settings);
		
	}
		
	public virtual void  historys (){Application.LoadLevel(history);
	}

	public virtual void  backtoMenu (){Application.LoadLevel(menu);}

	public virtual void  HowPlay (){Application.LoadLevel(howToPlay);}

	public virtual void  Online (){Application.LoadLevel(onlineScene);}

	public virtual void  playMenu (){Application.LoadLevel("playScene");}

	public virtual void  SinglePlayer (){Application.LoadLevel("__EditModeScene3");}
		
	public virtual void  Update (){
		
		
	}

	public virtual void  Main (){}
}
