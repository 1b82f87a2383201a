/*
 * Redeems the code typed into couponText, first through BackEnd.Backend.Coupon. When that returns
 * status 404, the code goes to YtopApi.getBonus, whose JSON reply carries result, code and message
 * fields. Rewards are delivered as mail through TheBackend_Post, and the method finishes by
 * opening the notice popup with the message chosen along the way.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;


public class UI_Config_Coupon : MonoBehaviour {

    public GameObject m_UI_Coupon;

    public InputField couponText;

    // Use this for initialization
    void Start () {
		
	}
	
    public void _Check_Coupon()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        bool Success = false;
        string Notice_Text = string.Empty;

        var bro = BackEnd.Backend.Coupon.UseCoupon(couponText.text);
        Debug.Log(bro);
        if (bro.IsSuccess())
        {
            // Only two specific codes send a post, ids 100 and 110; any other accepted code just
            // shows the success notice.
            switch (couponText.text)
            {
                case "a68557fe519db790":
                    TheBackend_Post.instance.SendPost(100);
                    Debug.LogError("Backend Coupon : Success");
                    break;
                case "a54c30665b9c91a3":
                    TheBackend_Post.instance.SendPost(110);
                    Debug.LogError("Backend Coupon : Success");
                    break;
            }

            Notice_Text = "쿠폰을 사용했습니다\n쿠폰 보상은 우편함으로 보내집니다";
            Success = true;
        }
        else if(bro.GetStatusCode() == "409")
        {
            // A 409 status shows the one-time-only notice.
            Notice_Text = "쿠폰 보상은 한번만 받을 수 있습니다";
            Debug.LogError("Backend Coupon : Get Reward One");
        }
        else if(bro.GetStatusCode() == "404" && !Success)
        {
            // A 404 from the first service hands the same code to the second one.
            Debug.Log("Check Ytop10 Coupon");
            string bro_2 = YtopApi.getBonus(couponText.text);
            Debug.Log("Check Ytop10 Coupon : " + bro_2);
            JsonData parsedBroData = JsonMapper.ToObject(bro_2);
            var brokedata = parsedBroData["result"].ToString();
            var brokecodedata = parsedBroData["code"].ToString();
            var brokemessage = parsedBroData["message"].ToString();

            // A "success" result sends post 100. On "failed", codes U6 and U7 map to the used and
            // expired notices, and any other code shows the reply's own message.
            switch (brokedata)
            {
                case "success":
                    TheBackend_Post.instance.SendPost(100);
                    Notice_Text = "쿠폰을 사용했습니다\n쿠폰 보상은 우편함으로 보내집니다";
                    Debug.LogError("Ytop 10 Coupon : Success");
                    break;
                case "failed":
                    Debug.Log("Ytop10 Coupon : Failed");
                    switch (brokecodedata)
                    {
                        case "U6":
                            Notice_Text = "이미 사용한 쿠폰입니다";
                            Debug.LogError("Ytop 10 Coupon : Used Coupon");
                            break;
                        case "U7":
                            Notice_Text = "사용 기간이 만료된 쿠폰입니다";
                            Debug.LogError("Ytop 10 Coupon : Over Day");
                            break;
                        default:
                            Notice_Text = brokemessage;
                            Debug.LogError("Ytop 10 Coupon : Checked Coupon Code");
                            break;
                    }
                    break;
            }
        }
        UI_Notice.instance.Open_Notice_Popup(Notice_Text);
    }
    public void Close_Coupon()
    {
        ExitManager.instance.ClosePopup();
    }
}
