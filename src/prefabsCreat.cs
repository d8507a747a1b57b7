using UnityEngine;

public class prefabsCreat : MonoBehaviour {
	
	public Transform m_prefab;
	public float startTime;//出现cube时间
	bool isCreated;//判断是否出现cube
	float timer;
	protected Transform m_transform;
	
	// Use this for initialization
	void Start () {
		m_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// A startTime of zero or less spawns on the first frame, and only once.
		if (timer>= startTime && isCreated==false) {//当计时程序到达出现时间，并且没有创建环时
			Instantiate(m_prefab, m_transform.position, m_transform.rotation);
			isCreated =true;
		}
	}
}
