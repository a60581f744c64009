/*
 * Keeps one copy of its GameObject alive across scene loads. The first Awake claims the static
 * slot and marks the object persistent, and any later copy destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class keepThroughLevels : MonoBehaviour
{   
	
	
	[NonSerialized]
	private static keepThroughLevels instance;
	public static keepThroughLevels GetInstance(){
		return instance;
	}
	
	
	
	public virtual void  Awake (){
        if( instance != null && instance != this ){
            UnityEngine.Object.Destroy(gameObject);
        } else {
            instance = this;
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }
    }
	
	
	public virtual void  Main () {}
}
