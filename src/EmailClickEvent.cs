/*
 * Manages a mailbox whose mails are child icons of an NGUI grid and are saved to EmailData.xml in
 * the persistent data path. At start-up, ReadEmailXml makes one icon per stored entry, and
 * InitEmail collects the grid children into emailIcon and hooks their clicks. ReflashEmail then
 * shows the unread/total count and writes every icon back to the file. A mail counts as unread
 * while its icon carries a NewEmail component; opening it removes that component. Methods that
 * index emailIcon by the grid's child count need InitEmail to have run after each add or delete.
 */
using UnityEngine;
using System.Xml;          // 引入xml命名空间
using System.IO;                             // 文件操作
using System;                                // DateTime &&  string  && console && math
using System.Text;                           // 字符编码

/// <summary>
/// 此方法适用于邮件固定数量，通过enabled一属性关闭组件
/// 其他类想通过通过此类访问邮件面板，需调用方法EmailInit();
/// </summary>
public class EmailClickEvent : MonoBehaviour {

	/// <summary>
	/// 读取的邮箱详情面板
	/// </summary>
	public GameObject emailDetailPanel;
	/// <summary>
	/// 邮件图标视图
	/// </summary>
	public GameObject emailView;
	/// <summary>
	/// emailScrollView拖动组件
	/// </summary>
	public GameObject emailScrollBar;
	/// <summary>
	/// 此邮箱面板
	/// </summary>
	public GameObject emailPanel;
	/// <summary>
	/// 邮件中道具按钮
	/// </summary>
	public GameObject[] emailProp;
	/// <summary>
	/// 邮件数量显示
	/// </summary>
	public UILabel emailNumLabel;
	/// <summary>
	/// 选择标记
	/// </summary>
	public GameObject selectMark;
	/// <summary>
	/// 邮箱表格
	/// </summary>
	public Transform emailGrid;
	/// <summary>
	/// 邮件的集合，即包含在emailGrid中的书目
	/// </summary>
	private GameObject[] emailIcon;

	/// <summary>
	/// 打开和关闭暂用此tPTween
	/// 在有新邮件的时候启用新邮件提示，需激发此组件
	/// </summary>
	public UIPlayTween emailPT;
	/// <summary>
	/// closeBtn2 makes this object the close tween's target while the list, rather than a mail, is
	/// showing.
	/// </summary>
	public GameObject emailScaleTS;

	/// <summary>
	/// 新邮件提示对象
	/// </summary>
	public GameObject newEmailObj;
	/// <summary>
	/// 没有邮件文本提示对象
	/// </summary>
	public GameObject emailIsNull;
	
	/// <summary>
	/// 邮件scrollview组件，确保数据被正确获取
	/// </summary>
	private UIScrollView emailDragView;
	/// <summary>
	/// 邮件总数
	/// </summary>
	private int emailNum;

	/// <summary>
	/// 用来拖动邮件面板的组件
	/// </summary>
	private UIScrollBar myScrollBar;
	/// <summary>
	/// 邮件数据保存的路径
	/// </summary>
	private static string fileName;

	/// <summary>
	/// 是否已经初始化
	/// </summary>
	private bool isInit = false;
	/// <summary>
	/// 新邮件图标提示
	/// </summary>
	public GameObject newMailSprite;

	/// <summary>
	/// Set in EmailInit, so it stays null until an instance initialises and afterwards refers to
	/// the most recent one.
	/// </summary>
	private static EmailClickEvent instance = null;
	public static EmailClickEvent Instance
	{
		get
		{
			return instance;
		}
	}


	/// <summary>
	/// Awake this instance.
	/// 此op在Start op之前运行
	/// </summary>
	void Awake()
	{
		if(!isInit)
		{
			EmailInit();
		}
	}
	/// <summary>
	/// Public so another class can open the mailbox before this object's Awake. isInit then stops
	/// Awake from reading the file again, which would add a second icon for every mail.
	/// </summary>
	public void EmailInit()
	{
		//是否已经初始化
		isInit = true;
		instance = this;
		fileName = Application.persistentDataPath + "/EmailData.xml";

		//初始化邮件
		ReadEmailXml();
		// InitEmail must follow the read so that emailIcon covers the loaded icons before the
		// count and the new-mail check index into it.
		InitEmail();

		//判断是否有新邮件图标提示
		NewEmailPrompt2();
		
	}

	// Use this for initialization
	void Start () {

		//定义“邮箱中拖动组件"
		myScrollBar = emailScrollBar.GetComponent<UIScrollBar>();
		emailDragView = emailView.GetComponent<UIScrollView>();

		if(selectMark)
		{
			selectMark.SetActive(false);
		}
		//打开带有组件的拖动组件
		emailScrollBar.SetActive(true);
		emailDetailPanel.SetActive(false);
	
		// Every prop button shares one handler, which moves the selection mark onto the clicked
		// prop.
		for(int i=0; i<emailProp.Length; i++)
		{
			UIEventListener.Get(emailProp[i]).onClick = emailPropClick;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 读取邮件，邮件图标点击事件
	/// </summary>
	public void emailRead(GameObject obj)
	{
		AudioManager.PlaySoundName("Z1_Bnt_com_02");
		
		/* 读取邮件后去掉此组件 */
		NewEmail unreadMark = obj.GetComponent<NewEmail>();
		// DestroyImmediate removes the marker at once, so NewEmailPrompt2 and ReflashEmail already
		// see the mail as read and save it that way. The detail panel opens whether or not the
		// mail was unread.
		if(unreadMark)
		{
			DestroyImmediate(unreadMark);
			NewEmailPrompt2();
			ReflashEmail();
		}
		
		emailScrollBar.SetActive(false);
		emailView.SetActive(false);
		emailDetailPanel.SetActive(true);
		selectMark.SetActive (false);
	}
	
	/// <summary>
	/// 邮件道具点击事件
	/// </summary>
	private void emailPropClick(GameObject obj)
	{
		Debug.Log("读取邮件中道具点击事件");
		if(!selectMark.activeSelf)
		{
			selectMark.SetActive(true);
		}
		selectMark.transform.localPosition = obj.transform.localPosition;
	}
	
	/// <summary>
	/// 邮件面板中获取按钮功能
	/// </summary>
	public void getBtn()
	{
		Debug.Log("读取邮件中获取按钮点击事件");
		
		AudioManager.PlaySoundName("Z1_task_02");
		emailDetailPanel.SetActive(false);
		emailView.SetActive(true);
		emailScrollBar.SetActive(true);
		//重新定位
		InitGrid(emailGrid);
	}

	/// <summary>
	/// 关闭按钮的点击事件
	/// </summary>
	public void closeBtn()
	{
		AudioManager.PlaySoundName("Z1_Bnt_com_02");
	
		// Steps back one level: from an open mail to the list, or from the list to closing the
		// whole panel.
		if(emailDetailPanel.activeSelf)
		{
			emailDetailPanel.SetActive(false);
			emailView.SetActive(true);
			emailScrollBar.SetActive(true);
			
		}
		else
		{
			emailPanel.SetActive(false);	
		}
	}

	/// <summary>
	/// 关闭按钮的点击事件，需要要动画效果
	/// </summary>
	public void closeBtn2()
	{
		// Chooses what emailPT animates: the target is cleared while a mail is open and set to
		// emailScaleTS while the list shows.
		if(emailDetailPanel.activeSelf)
		{
			emailPT.tweenTarget = null;
			
		}
		else
		{
			emailPT.tweenTarget = emailScaleTS;
		}
	}

	private void InitEmail()
	{
		// With no grid children, the empty-mailbox text is shown instead.
		if(emailGrid.childCount >= 1)
		{
			int mailCount = emailGrid.childCount;
			emailIcon = new GameObject[mailCount];
			for(int i=0; i<mailCount; i++)
			{
				// emailIcon follows the grid's child order, which is also the order WriteEmailXml
				// saves in.
				emailIcon[i] = emailGrid.GetChild(i).gameObject;
			}
			for(int i=0; i<mailCount; i++)
			{
				UIEventListener.Get(emailIcon[i]).onClick = emailRead;
			}
			//让没有邮件文本提示对象不活跃
			emailIsNull.SetActive(false);

		}
		else
		{
			//让没有邮件文本提示对象活跃
			emailIsNull.SetActive(true);
		}
		// Counting also saves, so every InitEmail call rewrites the mail file.
		ReflashEmail();
	}
	/// <summary>
	/// 向邮箱中添加新邮件
	/// </summary>
	public void NewEmailAdd(string title, string sender)
	{
		//游戏物体在这里实例化
		GameObject newEmail = Instantiate(newEmailObj) as GameObject;

		for(int i = 0; i < emailGrid.childCount; i++)
		{
			// Existing mails are renamed email02, email03 and so on in child order, and the zero
			// pad keeps names below 100 the same width. For example, the ninth child becomes
			// email10.
			emailGrid.GetChild(i).gameObject.name = (i + 2 < 10? "email0" : "email" )+ (i + 2).ToString();
		}

		newEmail.AddComponent<NewEmail>();

		//游戏物体都依据邮件grid进行操作
		newMailSprite.SetActive(true);
		newEmail.transform.parent = emailGrid.transform;
		newEmail.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		// The new icon starts at y 100, and the InitGrid call below then repositions the grid.
		newEmail.transform.localPosition = new Vector3(0.0f,100.0f,0.0f);
		// Every mail added through this method is unread. The view is repositioned and emailIcon
		// is rebuilt; the recount saves the mails.
		newEmail.name = "email01";

		newEmail.transform.FindChild("title").GetComponent<UILabel>().text = title;
		newEmail.transform.FindChild("sender").GetComponent<UILabel>().text = sender;
		// Today's date in yyyy-MM-dd form, the same text that is later saved and read back.
		newEmail.transform.FindChild("date").GetComponent<UILabel>().text = string.Format("{0:yyyy-MM-dd}",System.DateTime.Now.Date);
		
		// InitEmail runs after the reposition to rebuild emailIcon with the new child, hook its
		// click and save through ReflashEmail.
		InitGrid(emailGrid);
		
		//数据初始化
		InitEmail();
	}
	/// <summary>
	/// 新邮箱添加邮件1
	/// </summary>
	public void NewEmailAdd1(string title, string sender, string date,int  read, int position)
	{
		GameObject newEmail = Instantiate(newEmailObj) as GameObject;
		
		for(int i = 0; i < emailGrid.childCount; i++)
		{
			emailGrid.GetChild(i).gameObject.name = (i + 2 < 10? "email0" : "email" )+ (i + 2).ToString();
		}
		
		// A stored read value of 1 marks the mail as unread, matching what WriteEmailXml writes
		// for an icon that carries NewEmail.
		if(read == 1)
			newEmail.AddComponent<NewEmail>();

		newEmail.transform.parent = emailGrid.transform;
		newEmail.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		// ReadEmailXml passes 92 units per earlier mail, so the third stored mail starts at y 184.
		newEmail.transform.localPosition = new Vector3(0.0f,position,0.0f);
		// Each loaded mail becomes email01 and pushes the earlier ones down; the file holds the
		// oldest first, so the last one read, the newest, sits on top.
		newEmail.name = "email01";
		
		newEmail.transform.FindChild("title").GetComponent<UILabel>().text = title;
		newEmail.transform.FindChild("sender").GetComponent<UILabel>().text = sender;		
		newEmail.transform.FindChild("date").GetComponent<UILabel>().text = date;
		
	}
	
	/// <summary>
	/// 删除邮件
	/// </summary>
	private void EmailDelete(GameObject obj)
	{
		// Destroyed immediately so that childCount already excludes it when InitEmail rebuilds
		// emailIcon.
		NGUITools.DestroyImmediate(obj);
		myScrollBar.value = 0.0f;
		
		InitEmail();
		InitGrid(emailGrid);
	}

	/// <summary>
	/// 重新给emailGrid中的物体定位
	/// </summary>
	/// <param name="tran">邮箱表格</param>
	private void InitGrid(Transform tran)
	{
		UIGrid grid = tran.GetComponent<UIGrid>();
		grid.enabled = true;
		grid.sorting = UIGrid.Sorting.Vertical;
		
		emailView.GetComponent<UIScrollView>().UpdateScrollbars(true);
		grid.Reposition();
	}

	void OnEnable()
	{
		// Runs each time the panel is shown, so mails added while it was hidden are laid out
		// again.
		InitGrid(emailGrid);
	}
	
	/// <summary>
	/// 判断是否有新邮件提示
	/// </summary>
	public bool NewEmailPrompt()
	{
		// Loops up to the grid's child count but reads emailIcon, so the two must match; InitEmail
		// keeps them in step.
		int mailCount = emailGrid.childCount;
		for(int j=0; j<mailCount; j++)
		{
			if(emailIcon[j].GetComponent<NewEmail>())
			{
				return true;
			}
		}
		
		return false;
	}
	/// <summary>
	/// 判断是否有新邮件提示, 显示新邮件图标
	/// </summary>
	public void NewEmailPrompt2()
	{
		// Shows the new-mail icon as soon as one unread mail is found, and hides it only when no
		// mail is unread.
		int mailCount = emailGrid.childCount;
		for(int j=0; j<mailCount; j++)
		{
			if (emailIcon[j].GetComponent<NewEmail>())
			{
				newMailSprite.SetActive(true);

				return;
			}
		}
		
		newMailSprite.SetActive(false);		
	}

	/// <summary>
	/// 把+Email.xml到本地
	/// </summary>
	public void WriteEmailXml()
	{
		
		// fileName is static and otherwise set only in EmailInit, so it is rebuilt here in case
		// this runs first. A missing file is created with the empty structure before loading.
		if(fileName == null)
		{
			fileName = Application.persistentDataPath + "/EmailData.xml";
		}
		if(!File.Exists(fileName))
		{
			InitXml();
		}
		
		XmlDocument xmlDoc = new XmlDocument();
		// With XmlResolver set to null, no external DTDs or entities are fetched while loading.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(fileName);
		XmlNode mailList = xmlDoc.SelectSingleNode("EmailCont").SelectSingleNode("EmailAttribute");
		
		// Returns before RemoveAll, so when no icons were ever collected, the file keeps its
		// stored mails.
		if(emailIcon == null)
		{
			return;
		}
		int eIconNum = emailIcon.Length;
		
		//编辑前，清除所有邮件
		mailList.RemoveAll();
		
		UILabel[] titleLabels = new UILabel[eIconNum];
		UILabel[] senderLabels = new UILabel[eIconNum];
		UILabel[] dateLabels = new UILabel[eIconNum];
		int[] unreadFlags = new int[eIconNum];
		
		
		// All labels and flags are read first, then one EmailDetail per icon is appended in
		// emailIcon order. The read attribute holds 1 for an unread mail (NewEmail present) and 0
		// otherwise.
		for(int i=0; i<eIconNum; i++)
		{
			
			titleLabels[i] = emailIcon[i].transform.FindChild("title").GetComponent<UILabel>();
			senderLabels[i] = emailIcon[i].transform.FindChild("sender").GetComponent<UILabel>();
			dateLabels[i] = emailIcon[i].transform.FindChild("date").GetComponent<UILabel>();
			if(emailIcon[i].GetComponent<NewEmail>() != null)
			{
				unreadFlags[i] = 1;
			}
			else
			{
				unreadFlags[i] = 0;
			}
		}
		
		for(int i = 0; i < eIconNum; i++)
		{
			XmlElement write = xmlDoc.CreateElement("EmailDetail");
			mailList.AppendChild(write);
			write.SetAttribute("title",titleLabels[i].text);
			write.SetAttribute("sender",senderLabels[i].text);
			write.SetAttribute("date", dateLabels[i].text);
			write.SetAttribute("read", unreadFlags[i].ToString());
		}
		
		// Save overwrites the whole file, so the file mirrors the current icons.
		xmlDoc.Save(fileName);
	}
	
	/// <summary>
	/// 从本地读取Email.xml
	/// </summary>
	public void ReadEmailXml()
	{
		if(fileName == null)
		{
			fileName = Application.persistentDataPath + "/EmailData.xml";
		}
		
		if(!File.Exists(fileName))
		{
			InitXml();
		}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(fileName);
		XmlNode mailList = xmlDoc.SelectSingleNode("EmailCont").SelectSingleNode("EmailAttribute");
		
		int mailIndex = 0;
		// Entries are created in file order, and each entry is placed 92 units above the one
		// before it.
		foreach(XmlElement e in mailList)
		{
			NewEmailAdd1(e.GetAttribute("title"),e.GetAttribute("sender"),e.GetAttribute("date"),int.Parse(e.GetAttribute("read")),mailIndex*92);
			mailIndex++;
		}
		InitGrid(emailGrid);
	}
	
	/// <summary>
	/// 初始化XML ——Email——功能函数
	/// </summary>
	private void InitXml()
	{
		// Writes an empty EmailCont/EmailAttribute document over fileName, which is the structure
		// both the reader and the writer select.
		XmlDocument xmlDoc = new XmlDocument();
		XmlDeclaration xmldecl;
		xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8" , null);
		xmlDoc.AppendChild(xmldecl);
		XmlElement xmlDetail = xmlDoc.CreateElement("EmailCont");
		xmlDoc.AppendChild(xmlDetail);
		XmlElement xmlAppend = xmlDoc.CreateElement("EmailAttribute");
		xmlDetail.AppendChild(xmlAppend);

		xmlDoc.Save(fileName);
	}

	/// <summary>
	/// 邮件数量改变
	///  结果1/2， 1代表未读邮件数量，2代表邮件总数
	/// </summary>
	private void ReflashEmail()
	{
		
		// The label reads unread/total, so 2 unread mails out of 5 show as 2/5. The file is
		// rewritten on every refresh.
		int eIconNum = emailGrid.childCount;
		int unread = 0;
		
		for(int i=0; i<eIconNum; i++)
		{
			if (emailIcon[i].GetComponent<NewEmail>())
			{
				unread++;
			}
		}
		emailNum = emailGrid.childCount;
		emailNumLabel.text = unread.ToString() + "/" + emailNum.ToString();
		WriteEmailXml();
	}
}
