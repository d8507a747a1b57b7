using UnityEngine;

public class DC_CubeCreatGen02 : MonoBehaviour {
	public Transform m_cube;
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
			// Unlike DC_CubeCreatGen, the copy gets no parent and won't follow this object.
			Instantiate(m_cube, m_transform.position, m_transform.rotation);//创建环
			isCreated =true;
		}
	}
}
