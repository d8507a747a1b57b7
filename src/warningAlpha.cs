using UnityEngine;

public class warningAlpha : MonoBehaviour
{

	public enum Direction { LEFT, RIGHT }
	private Transform myTransform;
	private UISprite mySprite;

	public Direction dir;

	// Use this for initialization
	void Start()
	{
		myTransform = gameObject.transform;
		mySprite = GetComponent<UISprite>();
	}

	// Update is called once per frame
	void Update()
	{
		// Alpha is linear in world x with slope 0.46, so for LEFT it is 1 at x=0 and 0 at x≈-2.17;
		// RIGHT mirrors this.
		if (dir == Direction.LEFT) {
			mySprite.alpha = 1+myTransform.position.x*0.46f;
		} else {
			mySprite.alpha = 1-myTransform.position.x*0.46f;
		}
	}
}
