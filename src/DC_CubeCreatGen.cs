using UnityEngine;

public class DC_CubeCreatGen : MonoBehaviour {
	public GameObject m_cube;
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
		if (timer>= startTime && isCreated==false) {//当计时程序到达出现时间，并且没有创建环时
			GameObject ring = Instantiate(m_cube, m_transform.position, m_transform.rotation) as GameObject;//创建环
			// The copy joins this object's parent so it moves with it; at the scene root it stays
			// unparented.
			if(m_transform.parent!=null && ring!=null){
				ring.transform.parent = m_transform.parent;
			}
			// Setting the flag means it spawns only once.
			isCreated =true;
		}
	}
}
