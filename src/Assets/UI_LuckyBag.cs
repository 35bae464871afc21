/*
 * A bag that drops straight down after Init until it passes a random height. It then turns its
 * collider on and sets its sprite depth from that height. Clicking it opens the lucky-bag popup
 * and destroys the bag.
 */
using UnityEngine;    
    
public class UI_LuckyBag : MonoBehaviour
{
    [SerializeField]
    Collider colLuckyBag = null;

    bool fall = false;   
    [SerializeField]
    float fFallSpeed = 1000f;

    int fallPos = -650;

    public void Init()
    {
        // Integer Random.Range excludes the maximum, so the stop height is -850 to -651.
        fallPos = UnityEngine.Random.Range(-850, -650);
        fall = true;
    }

	// Update is called once per frame
	void Update () {
        if(fall)
        {
            Falling();
        }
    }

    void OnClick()
    {
        Reward();
    }

    void Reward()
    {
        MonoSingleton<UIManager>.instance.TryOpenLuckBagPopUp();

        Destroy(gameObject);
    }

    void Falling()
    {
        float fDeltaTime = Time.deltaTime;
        
        // The fall is frame-rate independent: fFallSpeed units per second.
        float fMove = fDeltaTime * fFallSpeed;


        transform.localPosition = transform.localPosition + Vector3.down * fMove;

        if (transform.localPosition.y < fallPos)
        {
            fall = false;
            if (null != colLuckyBag)
            {
                colLuckyBag.enabled = true;

                // Example: fallPos -700 gives dep -329, so depth is 329. A lower stop such as -800
                // gives depth 429, so lower bags draw higher.
                int dep = fallPos + 370 + 1;


                UISprite pSprite = gameObject.GetComponent<UISprite>();
                if (null != pSprite)
                {
                    pSprite.depth = -dep;
                }
            }
        }
    }

    
}
