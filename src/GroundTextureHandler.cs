/*
 * On start, applies the ground texture picked through PlayerGroundSelection and unloads every
 * other one.
 */
using UnityEngine;

public class GroundTextureHandler : MonoBehaviour
{
	public Texture2D[]	groundTextures;	
	public Material groundMaterial;	
	void Start ()
	{
		SetGround(PlayerGroundSelection.IndexOfPlayGround);		
	}
	public void SetGround(int index)
	{
		for(int i=0;i<groundTextures.Length;i++)
		{
			if(index==i)
			{
				groundMaterial.mainTexture=groundTextures[index];
			}
			else
			{
		 		// The unloaded slots are nulled so that the UnloadUnusedAssets call that follows
		 		// finds no reference to them.
		 		Resources.UnloadAsset(groundTextures[i]); 
				groundTextures[i]=null;
			}
		}
		Resources.UnloadUnusedAssets();
	}
}
