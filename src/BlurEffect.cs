/*
 * Full-screen blur that weakens over time. Each frame the camera image is shrunk to a quarter
 * size, then blurred by iterations four-tap passes whose sample spread grows per pass, then drawn
 * back to the screen. Update counts time down with GameManager.custonDeltaTime while lowering
 * blurSpread. When time runs out it removes the component and the linked particle object. The
 * material is static, so all instances share the one built from the first shader used.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlurEffect : MonoBehaviour {

    public Shader blurShader;   
    //最终图片大小影响参数：1，2，3，4
    public int iterations = 3; 
    //原图和最终图的差异大小参数：0.1至4.5
    public float blurSpread = 0.6f;
     //粒子持续时间
    public float time = 5.0f;
     //逐渐变小的速度
    public int iterSpeed = 1;
     //模糊扩大的速度
    public float blurSpeed = 0.3f;

    /// <summary>
    /// Shared across instances; built from the blurShader of whichever instance first reads
    /// material.
    /// </summary>
    private static Material m_Material = null;
    public GameObject particleBlur = null;

    protected Material material{
        get{
            if(m_Material == null){
                m_Material = new Material(blurShader);
                m_Material.hideFlags = HideFlags.DontSave;  //不保存
            }
            return m_Material;
        }
    }

    protected void OnDisable(){
        // Destroying the shared material lets the getter rebuild it the next time it is needed,
        // since a destroyed Unity object compares equal to null.
        if(m_Material){
            DestroyImmediate(m_Material);
        }
    }

    protected void Start(){
        if(!SystemInfo.supportsImageEffects){
            enabled = false;
            return;
        }
        // Reading material here also builds it, so an unsupported shader is caught before any
        // rendering happens.
        if(!blurShader || !material.shader.isSupported){
            enabled = false;
            return;
        }
    }
	
	// Update is called once per frame
    void Update()
    {
        if (time > 0)
        {
            time -= GameManager.custonDeltaTime;
            // With blurSpread 0.6 and blurSpeed 0.3, one second of custom time later the spread is
            // 0.3, so later passes sample closer together.
            blurSpread -= blurSpeed * GameManager.custonDeltaTime;
        }
        else//删除这个特效
        {
            // The component and the linked particle object are both removed once time reaches
            // zero.
            Destroy(this);
            if (particleBlur)
            {
                Destroy(particleBlur);
            }
        }

    }

    //做一次卷积因为是4个采样点，所以称为4抽头函数
    //每次卷积结果图像都会被模糊一次
    public void FourTapCone(RenderTexture source, RenderTexture dest, int iteration)
    {
        //  0.5+1  iteration为迭代次数 blurspread为0.6
        float off = 0.5f + iteration * blurSpread; 
        //给高斯核函数的四个值赋值
        Graphics.BlitMultiTap(source, dest, material,
            new Vector2(-off, -off),
            new Vector2(-off, off),
            new Vector2(off, off),
            new Vector2(off, -off)
            );
    }

    //降采样率为4的降采样函数
    private void DownSample4x(RenderTexture source, RenderTexture dest)
    {
        // Fixed offsets of 1 in each diagonal direction, independent of blurSpread, used only for
        // the shrink step.
        float off = 1.0f;
        //用标准Shader中的BlitMultiTap进行降采样，得到更小的图片
        Graphics.BlitMultiTap(source, dest, material,
            new Vector2(-off, -off),
            new Vector2(-off, off),
            new Vector2(off, off),
            new Vector2(off, -off)
            );
    }

    //渲染回调函数，由unity自动调用
    //source图像就是游戏图像 destination是最终图像
    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Integer division drops remainders, e.g. a 1366x768 image gives a 341x192 buffer.
        int rtW = source.width / 4;
        int rtH = source.height / 4;
        //分配了一张临时渲染图片缓冲区，图像的1/4
        RenderTexture buffer = RenderTexture.GetTemporary(rtW, rtH, 0);
        //降采样得到最后图片的1/4大小的图片缓冲区
        DownSample4x(source, buffer);

        // Pass i samples at offsets of 0.5 + i * blurSpread; with blurSpread 0.6 and three
        // iterations these are 0.5, 1.1 and 1.7, each pass reading the previous result. Each pass
        // writes a fresh temporary and releases the one it read, so one buffer is held between
        // passes, and the last is released after the final blit.
        for (int i = 0; i < iterations; ++i)
        {
            //再分配一个缓冲区
            RenderTexture buffer2 = RenderTexture.GetTemporary(rtW, rtH, 0);
            //对之前的降采区缓冲区进行第一次图像卷积
            FourTapCone(buffer, buffer2, i);
            //释放掉降采缓冲区
            RenderTexture.ReleaseTemporary(buffer);
            //让降采缓冲区指向更新后的缓冲区
            buffer = buffer2;
        }
        //最终把这张图像渲染至屏幕
        Graphics.Blit(buffer, destination);
        //释放掉缓冲区
        RenderTexture.ReleaseTemporary(buffer);
       
    }
}
