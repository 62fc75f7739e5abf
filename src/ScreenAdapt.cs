/*
 * Letterboxes or pillarboxes the attached camera once at start so the drawn area keeps a
 * height/width ratio between 0.56 and 0.61, centred in the window.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ScreenAdapt : MonoBehaviour
{
    //当前窗口的长宽
    public float screenHeight;  
    public float screenWidth;
    
    void Start()      //游戏开始时执行  
    {  
        UpdateCamera();
          
    }  
    
    /// <summary>
    /// Updates the camera.更新摄像机
    /// </summary>
    private void UpdateCamera()
    {  
        screenHeight = Screen.height;       //获取当前窗口的高度  
        screenWidth = Screen.width;         //获取当前窗口的宽度  
        Rect rect = new Rect();
        // Example: a 1000x1000 window has ratio 1, so the viewport height becomes 1000*0.61/1000 =
        // 0.61, and y = 0.195 centres it.
        if(screenHeight / screenWidth > 0.61f)      //当窗口的高除以宽大于期望值后  
        { 
            rect.width = 1;   //宽不变  
            rect.height = screenWidth * 0.61f / screenHeight;  //高按照比例宽乘以0.61缩小  
            rect.x = 0;   
            rect.y = (1 - rect.height) / 2;      //因为高度变化过，所以意味着高度会有大片区域无法使用，所以要将屏幕居中  
         
        } 
        else if(screenHeight / screenWidth < 0.56f)    //当窗口的高除以宽小于期望值后  
        {
         
            // Example: 2400x1080 has ratio 0.45, so width = (1080/0.56)/2400 ≈ 0.80 and x ≈ 0.10.
            rect.width = (screenHeight / 0.56f) / screenWidth;    //宽按照比例高除以0.56缩小  
            rect.height = 1;    //高不变  
            rect.x = (1- rect.width) / 2;      //因为宽度变化过，所以需要将摄像机绘制的图像居中  
            rect.y = 0;
        } 
        else     //当窗口的高除以宽等于期望值时，不用改变  
        { 
            rect.width = 1;     //宽不变  
            rect.height = 1;    //高不变  
            rect.x = 0;   
            rect.y = 0;
        }  
         
        GetComponent<Camera>().rect = rect;     //设置摄像机的Rect，即 绘制范围  
    } 
}
