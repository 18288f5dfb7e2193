/*
 * Turns a gift box into a merge ball, either when the player taps it through CreateBall or
 * automatically five seconds after it is enabled. Both paths hide the box image, play the open
 * sound and effect, and spawn one ball under the box's parent. They then store the ball's level in
 * AppData.ballLv at _index and run a grow-and-shrink tween whose callback hides the box.
 */
using UnityEngine;
using DG.Tweening;
public class GiftBox : MonoBehaviour
{
    public int _index = 0;
    public GameObject ballImage;
    /// <summary>
    /// Set once a ball has been spawned, so neither the timer nor CreateBall spawns a second one
    /// until OnEnable clears it.
    /// </summary>
    private bool isCreate = false;
    private float getTimer = 0;
    private bool isScale = false;
    /// <summary>
    /// Resets state so a reactivated box starts a fresh five-second countdown with its image
    /// showing.
    /// </summary>
    void OnEnable()
    {
        ballImage.SetActive(true);
        isCreate = false;
        isScale = false;
        getTimer = 0;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        getTimer += Time.deltaTime;
        if (getTimer >= 5)
        {
            if (!isCreate)
            {
                ballImage.SetActive(false);
                AudioManager._instance.PlayAudioEffect("openBox");
                var effect = EffectControl._instance.CreateOne(transform, 4);
                effect.transform.parent = transform;
                effect.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
                effect.GetComponent<ParticleSystem>().Play();
                isCreate = true;
                var tmp = Instantiate(MergeDlg._instance.ball, transform.parent).GetComponent<DragOnPic>();
                tmp.transform.localPosition = Vector3.zero;
                // Half the highest ball level by integer division, but at least 1: MaxBallLv 7
                // gives 3, while MaxBallLv 1 gives 0 and falls back to 1.
                tmp.id = AppData.Instance.MaxBallLv / 2 == 0 ? 1 : AppData.Instance.MaxBallLv / 2;
                tmp.Refresh();
                AppData.Instance.ballLv[_index] = tmp.id; // 产生出来的球等级存到后端
                if (!isScale)
                {
                    isScale = true;
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(tmp.transform.DOScale(1.5f, 0.2f));
                    sequence.Append(tmp.transform.DOScale(1f, 0.2f));
                    sequence.AppendCallback(()=> {
                        isScale = false;
                        getTimer = 0;
                        gameObject.SetActive(false);
                        // Only this component is destroyed; the inactive GameObject remains
                        // without GiftBox, so this OnEnable never runs for it again.
                        Destroy(this);
                    });
                }
            }
        }
    }
    /// <summary>
    /// 点击宝箱
    /// </summary>
    public void CreateBall()
    {
        // Same steps as the timed path in Update; a tap after auto-open, or a second tap, returns
        // here without spawning.
        if (isCreate) // 已经产生了
        {
            return;
        }
        AudioManager._instance.PlayAudioEffect("openBox");
        ballImage.SetActive(false);
        var effect = EffectControl._instance.CreateOne(transform, 4);
        effect.transform.parent = transform;
        effect.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
        effect.GetComponent<ParticleSystem>().Play();
        isCreate = true;
        var tmp = Instantiate(MergeDlg._instance.ball, transform.parent).GetComponent<DragOnPic>();
        tmp.transform.localPosition = Vector3.zero;
        tmp.id = AppData.Instance.MaxBallLv/2== 0?1: AppData.Instance.MaxBallLv / 2;
        tmp.Refresh();
        AppData.Instance.ballLv[_index] = tmp.id; // 产生出来的球等级存到后端
        if(!isScale)
        {
            isScale = true;
            Sequence sequence = DOTween.Sequence();
            sequence.Append(tmp.transform.DOScale(1.5f, 0.2f));
            sequence.Append(tmp.transform.DOScale(1f, 0.2f));
            sequence.AppendCallback(() =>
            {
                isScale = false;
                getTimer = 0;
                gameObject.SetActive(false);
                Destroy(this);
            });
        }
        
    }
}
