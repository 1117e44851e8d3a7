using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

/// <summary>
/// Renders the attached camera into an off-screen texture. The size comes from targetRect, this
/// object's RectTransform or its BoxCollider. The result is saved as a PNG or shown as a sprite.
/// </summary>
public class screenShot : MonoBehaviour
{
    private bool takeHiResShot;
    private static string fName;

    public Canvas targetCanvas; // 캡쳐할 캔버스, GPU 이슈로 오브젝트는 캡쳐가 될수 있음
    public RectTransform targetRect; // 캡쳐할 영역
    public Image UGUIResult; // 캡쳐 결과물물

    public bool FixCameraSize;
    private float defaultX = 720; // 고정된 너비 값
    private float defaultY = 1280; // 고정된 높이 값
    private int resWidth = 2550; //2550┃캡처시 생성될 이미지의 가로 그리고 세로 size
    private int resHeight = 3300;
    public float CameraFullSize = 1; // 카메라 최대화 1 초과값은 의미 없음, 0은 호출되지 않음
    public bool DisableAfterShot = true; // 캡쳐 이후 카메라 사용 제거


    //캡쳐 파일명 생성 겸 저장될 경로 지정
    public static string ScreenShotName(int width, int height) {
        return string.Format("{0}/screen_{1}x{2}_{3}.png", 
                             Application.persistentDataPath, 
                             width, height, 
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
    public void TakeHiResShot()
    {
        takeHiResShot = true;
    }



// 이미지에서 변경하려는 이유가,,, 원본이 흐려보이기 때문에임,, 원본이 과연 고화질 일까?
    public Texture2D takeScreenShotTexture(TextureFormat format = TextureFormat.RGBA32 , float customWidth = 0, float customHeight = 0)
    {
        RenderMode originalRenderMode = RenderMode.ScreenSpaceCamera;
        // 캔버스가 있을 경우에는 카메라에 잡히지 않을 수도 있음
        if (targetCanvas != null) { // 임시 rendermode를 월드로 변경, 나중에 다시 원상 복귀 
            originalRenderMode = targetCanvas.renderMode;
             // Cameras do not draw a ScreenSpaceOverlay canvas, so Camera.Render would miss it in
             // that mode.
             targetCanvas.renderMode = RenderMode.WorldSpace;
        }
        Camera camera =  GetComponent<Camera>(); // NOTE: must add this script to Camera
        RectTransform rectTransform = GetComponent<RectTransform>();
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        
        // 캡처 가능한 실제 픽셀 사이즈
        if (targetRect != null)
        {
            resWidth = (int)targetRect.rect.width;
            resHeight = Mathf.Min((int)defaultY, (int)targetRect.rect.height);
        }
        else if(rectTransform != null){
            resWidth = (int)rectTransform.rect.width;
            resHeight = Mathf.Min((int)defaultY, (int)rectTransform.rect.height);
        }
        
        else if (boxCollider != null)
        {
            resWidth = (int)boxCollider.size.x;
            // A collider's height is capped by Screen.height instead of defaultY.
            resHeight = Mathf.Min(Screen.height, (int)boxCollider.size.y);
        }
        
        if (!FixCameraSize)
        {
            setCaremaSize(camera, resHeight, resWidth); // 1. 대상영역 크기에 맞게 카메라 조절 
        }
        camera.enabled = true;  // 카메라가 비활성화가 되어 있을 경우
        RenderTexture textureHolder = new RenderTexture(resWidth, resHeight, 24);  // 캡처 영역
        camera.targetTexture = textureHolder; 
        Texture2D texture = new Texture2D(resWidth, resHeight,format,false); // 캡처 결과물

        camera.Render();
        RenderTexture.active = textureHolder;
        // ReadPixels copies from RenderTexture.active, so it must come after the line above and
        // before that is cleared.
        texture.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        camera.targetTexture = null;
        RenderTexture.active = null; // fix for Unity 5.3 ? from UnityAnswers http://answers.unity3d.com/answers/1006799/view.html ; avoids memory leak?
        Destroy(textureHolder);
        if (DisableAfterShot) camera.enabled = false;
        if (targetCanvas != null) {
           
            targetCanvas.renderMode = originalRenderMode; // 원래 랜더모드로 복귀
        }
        // Uploads the pixels that ReadPixels copied, so the texture shows them when drawn.
        texture.Apply(); 
        return texture;
    }

    public Sprite takeScreenShotFile()
    {
        Texture2D resultTexture = takeScreenShotTexture(TextureFormat.RGBA32);
        byte[] bytes = resultTexture.EncodeToPNG();

        // Uses the size left by the capture, so the file name and the sprite rect match the
        // texture.
        string fileName = screenShot.ScreenShotName(resWidth, resHeight);
        File.WriteAllBytes(fileName, bytes);

        return Sprite.Create(resultTexture, new Rect(0, 0, resWidth, resHeight), new Vector2(0.5f, 0.5f));
    }

    public Sprite takeScreenShotSprite(float customWidth = 0, float customHeight = 0)
    {
        Texture2D resultTexture = takeScreenShotTexture(TextureFormat.ARGB32, customWidth, customHeight);
        UGUIResult.sprite = Sprite.Create(resultTexture, new Rect(0, 0, resultTexture.width, resultTexture.height), new Vector2(0.5f, 0.5f));
        UGUIResult.SetNativeSize();
        return UGUIResult.sprite;
    }

    // 화면에 비율에 맞게 캡처 영역 조절
    void setCaremaSize(Camera cam, float boxYsize, float boxXsize)
    {
        float ratio = (defaultX / defaultY);
        float screenRatio = (float)Screen.width / (float)Screen.height;
        float width;
        float height;

        if (screenRatio < ratio) {
            width = defaultX;
            height = ((defaultX / Screen.width) * Screen.height);
        } else {
            height = defaultY;
            width = ((defaultY / Screen.height) * Screen.width);
        }
         //카메라 크기 조절
        cam.orthographicSize = (Mathf.Min(height,boxYsize) / height) * CameraFullSize;
    }
}
