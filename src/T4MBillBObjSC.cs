/*
 * Component holding a hidden Renderer and Transform reference, nothing more.
 */
using UnityEngine;



public class T4MBillBObjSC : MonoBehaviour
{
   

	[HideInInspector] public Renderer Render ; 

	[HideInInspector] public Transform Transf ; 

	
	
	public  T4MBillBObjSC()
	{
	}
}
