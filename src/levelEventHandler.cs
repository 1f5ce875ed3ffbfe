using UnityEngine;
using System.Collections;
using UnityEngine.UI;
[System.Serializable]
public class levelEventHandler : MonoBehaviour {

public GameObject mainHolder;
private GameObject[]  levelBtns;
private Sprite unlockedSprite;

public virtual void Awake () {
	  //found all the btns
	  levelBtns=GameObject.FindGameObjectsWithTag("levelButton");
}

 public virtual void Start (){
    	//set time 
    	Time.timeScale = 1;
		
			// A button unlocks when the PlayerPrefs key equal to its name holds 1. Its sprite must
			// sit at levelIcons/unlocked/<name>_unlocked. Other buttons keep their scene state.
			foreach (GameObject aLevelBtns in levelBtns){  //find the unlocked pngs n make them clickable			  
				   unlockedSprite = Resources.Load("levelIcons/unlocked/"+aLevelBtns.name+"_unlocked",typeof(Sprite)) as Sprite; //load the unlocked pngs			 
				   if(PlayerPrefs.GetInt(aLevelBtns.name) == 1){							
					aLevelBtns.GetComponent<Button>().interactable = true;			//make them clickable	
					aLevelBtns.GetComponent<Image>().sprite = unlockedSprite; //change their pngs				
					}									   
				}     			               	     		
     }    
 
 //back btn
		   public virtual void levelSelectBackBtn (){
			   mainHolder.animation.Play("levelSelectAnimationBack");
			   }
 //load levels
   public virtual void loadLevel(int levelID){ 
    	// For example, loadLevel(3) loads the scene "level3".
    	StartCoroutine(loadLevel("level"+levelID));     
     }
     
 private IEnumerator loadLevel(string   name ) { 	     
		mainHolder.animation.Play("loadingScreenUpAnimation"); //play slide up loading screen
		// Start loading only after the slide has finished.
		yield return new WaitForSeconds(mainHolder.animation.clip.length); //give time to play animation
		Application.LoadLevelAsync (name);
    }
}
