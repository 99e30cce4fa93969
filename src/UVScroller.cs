using UnityEngine;

public class UVScroller : MonoBehaviour {
    public UITexture targetUITexture;
    public Renderer targetRenderer;
	//that this attaches to. Must have a material with texture attached

	public float speedX = 0.5f;
	public float speedY = 0.5f;

	/// <summary>
	/// Both timers stay within one texture period, so the offset never grows large enough to lose
	/// float precision.
	/// </summary>
	private float timeWentX;

    private float timeWentY;
	//how long the script has been running

	private Rect uvRect;
    //UI Texture에 쓰는 data
    private Vector2 uvVector;
    //TextureOffset에 사용하는 값. 벡터 형식이면 다 된다

	void Start ()
	{
		if( targetUITexture != null )
		{
			//getting initial size
            //값 요렇게 초기화
            uvRect = new Rect(0f, 0f, targetUITexture.uvRect.width, targetUITexture.uvRect.height);
		}
		else
		{
            uvVector = Vector2.zero;
			//else gettingInitial offset
		}
	}

	void Update()
	{
        //업데이트마다 무한하게 돌려보낸다.
        //y값 1의 값으로 자동으로 끊어줌
        timeWentY += Time.deltaTime * speedY; //usual time keeper
        // C# % keeps the sign of the left operand. A positive speed stays in [0,1) and a negative
        // one in (-1,0].
        timeWentY %= 1; //modulas divid by 1
        //deltatime = 프레임마다 값

        //x축의 값을 담당한다.
        timeWentX += Time.deltaTime * speedX; //usual time keeper
        timeWentX %= 1; //modulas divid by 1
		//code to modify the size or offset of the uitexture
		if( targetUITexture != null )
		{
			//size modification
            uvRect.x = timeWentX;
            uvRect.y = timeWentY;
			targetUITexture.uvRect = uvRect;
		}
		else if( targetRenderer ) //make sure the renderer isn't null
		{
            // The renderer path runs only when no UITexture is assigned.
            uvVector.x = timeWentX;
            uvVector.y = timeWentY;
            targetRenderer.material.SetTextureOffset("_MainTex", uvVector);
		}//end else

	}//end update
}//end class
