/*
 * Runs the in-game mailbox, which merges posts fetched from the backend's admin post list with
 * posts stored on this device into one list of pooled rows and grants their rewards when claimed.
 * Get_PostList refills two parallel lists, server inDate keys and parsed AdminPostItem entries,
 * whose positions are the row index handed back to ReceiveAdminPost. Device posts carry their own
 * index numbers and are found by search instead. Claim-all takes only posts with no costume and no
 * buff, sums their currencies, logs each one and shows a summary popup. Every claim or send ends
 * by refreshing the new-post icon, which makes its own server request.
 */
using BackEnd;
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class TheBackend_Post : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies destroy themselves, so other scripts always reach the
    /// first instance.
    /// </summary>
    public static TheBackend_Post instance;

    [Header("[New_Icon]")]
    public GameObject new_icon;

    [Header("[UI_Post]")]
    public GameObject m_Popup_Post;
    public GameObject m_post;
    public Transform m_post_panel;
    /// <summary>
    /// Row pool: 50 rows are built in Start and more are added by GetPooled_Post_Item; a row counts
    /// as free while it is inactive.
    /// </summary>
    private List<GameObject> post_rows = new List<GameObject>();

    /// <summary>
    /// Server keys (inDate strings) in the same order as receieved_admin_post, so position i in
    /// both lists is the same post; the key is what ReceiveAdminPostItem needs to claim it.
    /// </summary>
    private List<string> receieved_backend_admin_post = new List<string>();
    private List<AdminPostItem> receieved_admin_post = new List<AdminPostItem>();

    [Header("[UI_Post_All]")]
    public GameObject m_Popup_Post_All;
    public GameObject m_Popup_Post_All_Reward;
    public GameObject m_Popup_Post_All_Reward_Panel;
    /// <summary>
    /// ReceiveAdminPostAll uses these columns, and m_Popup_Post_All_Value, in a fixed order: 0
    /// ruby, 1 gold, 2 goldbone, 3 goldkey, 4 refreshstone.
    /// </summary>
    public GameObject[] m_Popup_Post_All_Reward_Column;

    public Text[] m_Popup_Post_All_Value;

    /// <summary>
    /// The whole GameObject of a duplicate is destroyed, not just this component.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);

            return;
        }
    }

    // Use this for initialization
    private void Start()
    {
        // Rows are parented under the list panel and hidden; localScale is reset because SetParent
        // keeps the world scale, which can leave a row scaled by the panel.
        for (int i = 0; i < 50; i++)
        {
            GameObject postRow = Instantiate(m_post);
            postRow.transform.SetParent(m_post_panel);
            postRow.transform.localScale = Vector3.one;
            postRow.SetActive(false);

            post_rows.Add(postRow);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// The popup is registered with ExitManager, whose ClosePopup is what Close_Post calls.
    /// </summary>
    public void Open_Post()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        m_Popup_Post.SetActive(true);
        Get_PostList();

        ExitManager.instance.InsertPopup(m_Popup_Post);
    }

    public void Close_Post()
    {
        ExitManager.instance.ClosePopup();
    }

    /// <summary>
    /// Rebuilds the visible list from scratch: hides every row, refetches server posts, then fills
    /// rows for server posts first and device posts after, counting them to size the panel.
    /// </summary>
    public void Get_PostList()
    {
        //뒤끝으로 받은 공지 + 우편
        int count = 0;

        //오브젝트 개수 초기화
        for (int i = 0; i < post_rows.Count; i++)
        {
            // Hiding all rows returns them to the pool, so GetPooled_Post_Item hands them out
            // again from the first.
            post_rows[i].SetActive(false);
        }

        //뒤끝에서 받아오기
        BackendReturnObject bro = BackEnd.Backend.Social.Post.GetPostList();

        Debug.Log(bro);
        // A failed fetch lists no server posts; this device's posts still show.
        JsonData json = bro.IsSuccess() ? bro.GetReturnValuetoJSON()["fromAdmin"] : null;

        //리스트 초기화
        receieved_admin_post.Clear();
        // Both lists are cleared and refilled together in one loop, keeping their positions
        // matched.
        receieved_backend_admin_post.Clear();

        if (json != null && json.Count > 0)
        {
            for (int i = 0; i < json.Count; i++)
            {
                // The inDate string is the key later passed to the server claim call.
                receieved_backend_admin_post.Add(json[i]["inDate"]["S"].ToString());

                //데이터 불러오기
                int index = i;
                string time = json[i]["inDate"]["S"].ToString();
                string title = json[i]["title"]["S"].ToString();
                string content = json[i]["content"]["S"].ToString();

                // Every post must carry all seven name/count pairs in its item map, each count
                // stored as text; ruby, goldkey, costume and buff are parsed as int, the rest as
                // double, and int.Parse throws on text such as "1.5".
                string item_01 = json[i]["item"]["M"]["item_ruby"]["S"].ToString();
                int item_01_count = int.Parse(json[i]["item"]["M"]["item_ruby_count"]["S"].ToString());

                string item_02 = json[i]["item"]["M"]["item_gold"]["S"].ToString();
                double item_02_count = double.Parse(json[i]["item"]["M"]["item_gold_count"]["S"].ToString());

                string item_03 = json[i]["item"]["M"]["item_refreshstone"]["S"].ToString();
                double item_03_count = double.Parse(json[i]["item"]["M"]["item_refreshstone_count"]["S"].ToString());

                string item_04 = json[i]["item"]["M"]["item_goldbone"]["S"].ToString();
                double item_04_count = double.Parse(json[i]["item"]["M"]["item_goldbone_count"]["S"].ToString());

                string item_05 = json[i]["item"]["M"]["item_goldkey"]["S"].ToString();
                int item_05_count = int.Parse(json[i]["item"]["M"]["item_goldkey_count"]["S"].ToString());

                string item_06 = json[i]["item"]["M"]["item_costume"]["S"].ToString();
                int item_06_count = int.Parse(json[i]["item"]["M"]["item_costume_count"]["S"].ToString());

                string item_07 = json[i]["item"]["M"]["item_buff"]["S"].ToString();
                int item_07_count = int.Parse(json[i]["item"]["M"]["item_buff_count"]["S"].ToString());

                // The stored time is parsed and rewritten in the current culture's default
                // date-time format for display.
                DateTime dateValue = DateTime.Parse(time);
                string shortTime = dateValue.ToString();

                receieved_admin_post.Add(new AdminPostItem(index, shortTime, title, content, item_01, item_01_count, item_02, item_02_count, item_03, item_03_count,
                                                            item_04, item_04_count, item_05, item_05_count, item_06, item_06_count, item_07, item_07_count));

                // All fields are set before Initialize_Post, so that call must stay last.
                GameObject instantItem01 = GetPooled_Post_Item();
                instantItem01.SetActive(true);
                instantItem01.GetComponent<PostListData>().index = index;
                instantItem01.GetComponent<PostListData>().s_title = title;
                instantItem01.GetComponent<PostListData>().s_content = content;
                instantItem01.GetComponent<PostListData>().s_datetime = shortTime;
                instantItem01.GetComponent<PostListData>().s_item_01 = item_01;
                instantItem01.GetComponent<PostListData>().s_item_01_count = item_01_count;
                instantItem01.GetComponent<PostListData>().s_item_02 = item_02;
                instantItem01.GetComponent<PostListData>().s_item_02_count = item_02_count;
                instantItem01.GetComponent<PostListData>().s_item_03 = item_03;
                instantItem01.GetComponent<PostListData>().s_item_03_count = item_03_count;
                instantItem01.GetComponent<PostListData>().s_item_04 = item_04;
                instantItem01.GetComponent<PostListData>().s_item_04_count = item_04_count;
                instantItem01.GetComponent<PostListData>().s_item_05 = item_05;
                instantItem01.GetComponent<PostListData>().s_item_05_count = item_05_count;
                instantItem01.GetComponent<PostListData>().s_item_06 = item_06;
                instantItem01.GetComponent<PostListData>().s_item_06_count = item_06_count;
                instantItem01.GetComponent<PostListData>().s_item_07 = item_07;
                instantItem01.GetComponent<PostListData>().s_item_07_count = item_07_count;
                instantItem01.GetComponent<PostListData>().Initialize_Post();

                // Counts every row shown from either source; the panel height below depends on it.
                count++;
            }

            Debug.Log("received admin post count: " + receieved_admin_post.Count);
        }
        else
        {
            Debug.Log("there is no post from admin");
        }

        #region Post From Share Program
        // Device posts keep their own index number, not their list position.
        if (UserPostDataJson.instance.List_User_Post.Count > 0) //친구 초대 보상
        {
            for (int i = 0; i < UserPostDataJson.instance.List_User_Post.Count; i++)
            {
                //데이터 불러오기
                int index = UserPostDataJson.instance.List_User_Post[i].index;
                string title = UserPostDataJson.instance.List_User_Post[i].post_title;
                string content = UserPostDataJson.instance.List_User_Post[i].post_content;
                int item_01_count = UserPostDataJson.instance.List_User_Post[i].post_ruby;
                double item_02_count = UserPostDataJson.instance.List_User_Post[i].post_gold;
                double item_03_count = UserPostDataJson.instance.List_User_Post[i].post_refreshstone;
                double item_04_count = UserPostDataJson.instance.List_User_Post[i].post_goldbone;
                int item_05_count = UserPostDataJson.instance.List_User_Post[i].post_goldkey;
                int item_06_count = UserPostDataJson.instance.List_User_Post[i].post_costume;
                double item_07_count = UserPostDataJson.instance.List_User_Post[i].post_buff;
                string time = UserPostDataJson.instance.List_User_Post[i].post_datetime;

                DateTime dateValue = DateTime.Parse(time);
                string shortTime = dateValue.ToString();

                GameObject instantItem01 = GetPooled_Post_Item();
                instantItem01.SetActive(true);
                instantItem01.GetComponent<PostListData>().index = index;
                instantItem01.GetComponent<PostListData>().s_title = title;
                instantItem01.GetComponent<PostListData>().s_content = content;
                instantItem01.GetComponent<PostListData>().s_datetime = time;
                // Device posts store only counts, so each item name is filled in as a fixed
                // string.
                instantItem01.GetComponent<PostListData>().s_item_01 = "ruby";
                instantItem01.GetComponent<PostListData>().s_item_01_count = item_01_count;
                instantItem01.GetComponent<PostListData>().s_item_02 = "gold";
                instantItem01.GetComponent<PostListData>().s_item_02_count = item_02_count;
                instantItem01.GetComponent<PostListData>().s_item_03 = "refreshstone";
                instantItem01.GetComponent<PostListData>().s_item_03_count = item_03_count;
                instantItem01.GetComponent<PostListData>().s_item_04 = "goldbone";
                instantItem01.GetComponent<PostListData>().s_item_04_count = item_04_count;
                instantItem01.GetComponent<PostListData>().s_item_05 = "goldkey";
                instantItem01.GetComponent<PostListData>().s_item_05_count = item_05_count;
                instantItem01.GetComponent<PostListData>().s_item_06 = "costume";
                instantItem01.GetComponent<PostListData>().s_item_06_count = item_06_count;
                instantItem01.GetComponent<PostListData>().s_item_07 = "buff";
                instantItem01.GetComponent<PostListData>().s_item_07_count = item_07_count;
                instantItem01.GetComponent<PostListData>().Initialize_Post();

                count++;
            }

            Debug.Log("received admin post count: " + receieved_admin_post.Count);
        }
        else
        {
            Debug.Log("there is no post from coupon post");
        }
        #endregion

        // Up to six rows fit the base height of 560; each row beyond six adds 85, so 10 rows give
        // 560 + 4 × 85 = 900. DOMoveY with duration 0 sets the world y at once.
        if (count < 7)
        {
            m_post_panel.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 560);
            m_post_panel.transform.DOMoveY(0, 0);
        }
        else if (count >= 7)
        {
            m_post_panel.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 560 + ((count - 6) * 85));
            m_post_panel.transform.DOMoveY(-10000, 0);
        }
    }

    /// <summary>
    /// Shows the icon whenever either source has a post; every call repeats the server request
    /// through Get_PostCount.
    /// </summary>
    public void Check_New_Post()
    {
        int count = Get_PostCount();

        if (count > 0)
        {
            new_icon.SetActive(true);
        }
        else
        {
            new_icon.SetActive(false);
        }
    }

    /// <summary>
    /// Total waiting posts: the server's fromAdmin count, only when the request succeeds, plus the
    /// device list count; for example 3 server and 2 device posts return 5.
    /// </summary>
    private int Get_PostCount()
    {
        int count = 0;

        BackendReturnObject bro = BackEnd.Backend.Social.Post.GetPostList();
        if (bro.IsSuccess())
        {
            JsonData json = bro.GetReturnValuetoJSON()["fromAdmin"];

            if (json.Count > 0)
            {
                for (int i = 0; i < json.Count; i++)
                {
                    count++;
                }
            }
        }

        //뒤끝으로 받은 공지, 우편 외에 같은 공용으로 만들어진 우편 갯수도 추가
        if (UserPostDataJson.instance.List_User_Post.Count > 0)
        {
            for (int i = 0; i < UserPostDataJson.instance.List_User_Post.Count; i++)
            {
                count++;
            }
        }

        return count;
    }

    //뒤끝 자체에서 받는 우편
    public void ReceiveAdminPost(int index) //receieved_admin_post 의 index
    {
        Debug.Log("post id : " + index);

        // 서버 우편의 index는 목록 안의 위치(0부터, 50개 미만)이고, 이 기기의 우편은 틀 번호(100, 110, 1000~)입니다
        if (index < receieved_admin_post.Count)
        {
            Debug.Log(receieved_admin_post[index]);

            // The post is claimed on the server first; rewards are granted only when that
            // succeeds.
            BackendReturnObject bro = BackEnd.Backend.Social.Post.ReceiveAdminPostItem(receieved_backend_admin_post[index]);
            Debug.Log("ReceiveAdminPost: \n" + bro);

            if (!bro.IsSuccess())
            {
                // On failure the list and icon are refreshed and nothing is granted or logged.
                Get_PostList();
                Check_New_Post();
                return;
            }

            // Amounts come from the cached AdminPostItem, not from the claim response.
            UserDataScript.instance.Update_Add_Gem(receieved_admin_post[index].post_ruby_count);
            UserDataScript.instance.Update_Add_Gold(receieved_admin_post[index].post_gold_count);
            UserDataScript.instance.Update_Add_Soulstone(receieved_admin_post[index].post_refreshstone_count);
            UserDataScript.instance.Update_Add_Goldbone(receieved_admin_post[index].post_goldbone_count);
            UserDataScript.instance.Update_Add_GoldKey(receieved_admin_post[index].post_goldkey_count);

            // Buy_All_Buff is called for every claimed server post, whatever its buff count.
            BuffSystem.instance.Buy_All_Buff((int)receieved_admin_post[index].post_buff_count);

            //코스튬 처리
            switch(receieved_admin_post[index].post_costume_count)
            {
                case 12000: //다크 엘리멘트 코스튬
                    UI_ShopList.instance.Buy_Costume(9, 800);
                    break;
                default:
                    break;
            }

            //서버 데이터 저장
            //습득 기록
            BackEnd.Param param = new BackEnd.Param();
            param.Add("Post_Admin_Title", receieved_admin_post[index].post_title);
            param.Add("Post_Admin_Ruby", receieved_admin_post[index].post_ruby_count);
            param.Add("Post_Admin_Gold", receieved_admin_post[index].post_gold_count);
            param.Add("Post_Admin_Soulstone", receieved_admin_post[index].post_refreshstone_count);
            param.Add("Post_Admin_Goldbone", receieved_admin_post[index].post_goldbone_count);
            param.Add("Post_Admin_Goldkey", receieved_admin_post[index].post_goldkey_count);
            param.Add("Post_Admin_Costume", receieved_admin_post[index].post_costume_count);
            param.Add("Post_Admin_Buff", receieved_admin_post[index].post_buff_count);
            param.Add("Post_Admin_Time", receieved_admin_post[index].post_inData);

            Backend.GameInfo.InsertLog("Receive Post - Admin", param);
        }
        else
        {
            // Finds the first device post with this index; if none matches, nothing is granted and
            // the list is still refreshed.
            for (int i = 0; i < UserPostDataJson.instance.List_User_Post.Count; i++)
            {
                if (UserPostDataJson.instance.List_User_Post[i].index == index)
                {
                    //과링 코스튬 처리
                    switch (UserPostDataJson.instance.List_User_Post[i].post_costume)
                    {
                        case 12000: //다크 엘리멘트 코스튬
                            UI_ShopList.instance.Buy_Costume(9, 800);
                            break;
                        default:
                            break;
                    }

                    UserDataScript.instance.Update_Add_Gem(UserPostDataJson.instance.List_User_Post[i].post_ruby);
                    UserDataScript.instance.Update_Add_Gold(UserPostDataJson.instance.List_User_Post[i].post_gold);
                    UserDataScript.instance.Update_Add_Soulstone(UserPostDataJson.instance.List_User_Post[i].post_refreshstone);
                    
                    UserDataScript.instance.Update_Add_Goldbone(UserPostDataJson.instance.List_User_Post[i].post_goldbone);
                    UserDataScript.instance.Update_Add_GoldKey(UserPostDataJson.instance.List_User_Post[i].post_goldkey);

                    BuffSystem.instance.Buy_All_Buff((int)UserPostDataJson.instance.List_User_Post[i].post_buff);

                    //서버 데이터 저장
                    //습득 기록
                    BackEnd.Param param = new BackEnd.Param();
                    param.Add("Post_Local_Title", UserPostDataJson.instance.List_User_Post[i].post_title);
                    param.Add("Post_Local_Ruby", UserPostDataJson.instance.List_User_Post[i].post_ruby);
                    param.Add("Post_Local_Gold", UserPostDataJson.instance.List_User_Post[i].post_gold);
                    param.Add("Post_Local_Soulstone", UserPostDataJson.instance.List_User_Post[i].post_refreshstone);
                    param.Add("Post_Local_Goldbone", UserPostDataJson.instance.List_User_Post[i].post_goldbone);
                    param.Add("Post_Local_Goldkey", UserPostDataJson.instance.List_User_Post[i].post_goldkey);
                    param.Add("Post_Local_Costume", UserPostDataJson.instance.List_User_Post[i].post_costume);
                    param.Add("Post_Local_Buff", UserPostDataJson.instance.List_User_Post[i].post_buff);
                    param.Add("Post_Local_Time", UserPostDataJson.instance.List_User_Post[i].post_datetime);

                    Backend.GameInfo.InsertLog("Receive Post - Local", param);

                    // The post is removed and the file saved right after the grant, so it cannot
                    // be claimed again after a reload; the break is needed because RemoveAt shifts
                    // the list under the loop.
                    UserPostDataJson.instance.List_User_Post.RemoveAt(i);
                    UserPostDataJson.instance.Save_Json_User_Post();

                    break;
                }
            }
        }

        // Both branches end by rebuilding the list and the icon.
        Get_PostList();
        Check_New_Post();
    }

    //한번에 받기
    public void Get_All_Post()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        m_Popup_Post_All.SetActive(true);
        ExitManager.instance.InsertPopup(m_Popup_Post_All);
    }

    /// <summary>
    /// The reward popup is shown before ReceiveAdminPostAll, which counts columns by
    /// activeInHierarchy; a column under an inactive parent would count as hidden.
    /// </summary>
    public void Get_All_Post_Complete()
    {
        Close_All_Post();
        m_Popup_Post_All_Reward.SetActive(true);
        ExitManager.instance.InsertPopup(m_Popup_Post_All_Reward);
        
        ReceiveAdminPostAll();
    }

    /// <summary>
    /// Rebuilds the list, then closes the top popup through ExitManager.
    /// </summary>
    public void Get_All_Post_Finished()
    {
        Get_PostList();
        ExitManager.instance.ClosePopup();
    }

    public void Close_All_Post()
    {
        ExitManager.instance.ClosePopup();
    }

    /// <summary>
    /// Claims every post without a costume or buff, sums the five currencies across both sources,
    /// grants the totals once, and fills and sizes the summary popup.
    /// </summary>
    public void ReceiveAdminPostAll()
    {
        int ruby = 0;
        double gold = 0;
        double goldbone = 0;
        int goldkey = 0;
        double refreshstone = 0;

        // All columns are reset to shown, then those with a zero total are hidden below.
        for (int i = 0; i < m_Popup_Post_All_Reward_Column.Length; i++)
        {
            m_Popup_Post_All_Reward_Column[i].SetActive(true);
        }

        ///뒤끝 우편
        ///코스튬, 버프를 제외한 재화만 받을 수 있습니다.
        for (int i = 0; i < receieved_admin_post.Count; i++)
        {
            // A server post with a costume or buff is neither claimed nor counted; it stays on the
            // server and in the list.
            if(receieved_admin_post[i].post_costume_count == 0 && receieved_admin_post[i].post_buff_count == 0)
            {
                //뒤끝에서 우편 받기 처리
                BackendReturnObject bro = BackEnd.Backend.Social.Post.ReceiveAdminPostItem(receieved_backend_admin_post[i]);
                if (!bro.IsSuccess())
                {
                    // A failed server claim skips that post: nothing is added to the totals or
                    // logged.
                    continue;
                }

                ruby += receieved_admin_post[i].post_ruby_count;
                gold += receieved_admin_post[i].post_gold_count;
                goldbone += receieved_admin_post[i].post_goldbone_count;
                goldkey += receieved_admin_post[i].post_goldkey_count;
                refreshstone += receieved_admin_post[i].post_refreshstone_count;

                //서버 데이터 저장
                //습득 기록
                BackEnd.Param param = new BackEnd.Param();
                param.Add("Post_Admin_Title", receieved_admin_post[i].post_title);
                param.Add("Post_Admin_Ruby", receieved_admin_post[i].post_ruby_count);
                param.Add("Post_Admin_Gold", receieved_admin_post[i].post_gold_count);
                param.Add("Post_Admin_Soulstone", receieved_admin_post[i].post_refreshstone_count);
                param.Add("Post_Admin_Goldbone", receieved_admin_post[i].post_goldbone_count);
                param.Add("Post_Admin_Goldkey", receieved_admin_post[i].post_goldkey_count);
                param.Add("Post_Admin_Costume", receieved_admin_post[i].post_costume_count);
                param.Add("Post_Admin_Buff", receieved_admin_post[i].post_buff_count);
                param.Add("Post_Admin_Time", receieved_admin_post[i].post_inData);

                Backend.GameInfo.InsertLog("Receive Post - Admin", param);
            }
        }

        //외부 우편
        List<PostData> keptPosts = new List<PostData>();

        for (int i = 0; i < UserPostDataJson.instance.List_User_Post.Count; i++)
        {
            if (UserPostDataJson.instance.List_User_Post[i].post_costume == 0 && UserPostDataJson.instance.List_User_Post[i].post_buff == 0)
            {
                ruby += UserPostDataJson.instance.List_User_Post[i].post_ruby;
                gold += UserPostDataJson.instance.List_User_Post[i].post_gold;
                goldbone += UserPostDataJson.instance.List_User_Post[i].post_goldbone;
                goldkey += UserPostDataJson.instance.List_User_Post[i].post_goldkey;
                refreshstone += UserPostDataJson.instance.List_User_Post[i].post_refreshstone;
                
                //서버 데이터 저장
                //습득 기록
                BackEnd.Param param = new BackEnd.Param();
                param.Add("Post_Local_Title", UserPostDataJson.instance.List_User_Post[i].post_title);
                param.Add("Post_Local_Ruby", UserPostDataJson.instance.List_User_Post[i].post_ruby);
                param.Add("Post_Local_Gold", UserPostDataJson.instance.List_User_Post[i].post_gold);
                param.Add("Post_Local_Soulstone", UserPostDataJson.instance.List_User_Post[i].post_refreshstone);
                param.Add("Post_Local_Goldbone", UserPostDataJson.instance.List_User_Post[i].post_goldbone);
                param.Add("Post_Local_Goldkey", UserPostDataJson.instance.List_User_Post[i].post_goldkey);
                param.Add("Post_Local_Costume", UserPostDataJson.instance.List_User_Post[i].post_costume);
                param.Add("Post_Local_Buff", UserPostDataJson.instance.List_User_Post[i].post_buff);
                param.Add("Post_Local_Time", UserPostDataJson.instance.List_User_Post[i].post_datetime);

                Backend.GameInfo.InsertLog("Receive Post - Local", param);
            }
            else
            {
                keptPosts.Add(UserPostDataJson.instance.List_User_Post[i]);
            }
        }

        // The list is replaced only after the loop, so removals never shift it while it is read;
        // kept posts keep their order.
        UserPostDataJson.instance.List_User_Post = new List<PostData>();

        for (int i = 0; i < keptPosts.Count; i++)
            UserPostDataJson.instance.List_User_Post.Add(keptPosts[i]);

        UserPostDataJson.instance.Save_Json_User_Post();

        //전체수령
        if (ruby == 0)
            m_Popup_Post_All_Reward_Column[0].SetActive(false);

        if (gold == 0)
            m_Popup_Post_All_Reward_Column[1].SetActive(false);

        if (goldbone == 0)
            m_Popup_Post_All_Reward_Column[2].SetActive(false);

        if (goldkey == 0)
            m_Popup_Post_All_Reward_Column[3].SetActive(false);

        if (refreshstone == 0)
            m_Popup_Post_All_Reward_Column[4].SetActive(false);

        // Ruby is shown in red, the rest in black; gold, goldbone and refreshstone are rounded by
        // F0 (1234.6 becomes "1235") before ValueChange.ConvertValue formats them.
        m_Popup_Post_All_Value[0].text = ruby.ToString();
        m_Popup_Post_All_Value[0].color = new Color32(215, 35, 35, 255);
        m_Popup_Post_All_Value[1].text = ValueChange.ConvertValue(gold.ToString("F0"));
        m_Popup_Post_All_Value[1].color = new Color(0, 0, 0);
        m_Popup_Post_All_Value[2].text = ValueChange.ConvertValue(goldbone.ToString("F0"));
        m_Popup_Post_All_Value[2].color = new Color(0, 0, 0);
        m_Popup_Post_All_Value[3].text = goldkey.ToString();
        m_Popup_Post_All_Value[3].color = new Color(0, 0, 0);
        m_Popup_Post_All_Value[4].text = ValueChange.ConvertValue(refreshstone.ToString("F0"));
        m_Popup_Post_All_Value[4].color = new Color(0, 0, 0);

        //활성화된거 세기
        int rewardActiveCount = 0;

        // Counts the shown columns; LengthToIcon is called on every column, hidden ones included.
        for (int i = 0; i < m_Popup_Post_All_Reward_Column.Length; i++)
        {
            if (m_Popup_Post_All_Reward_Column[i].activeInHierarchy)
            {
                rewardActiveCount++;
            }

            m_Popup_Post_All_Reward_Column[i].GetComponent<PostRewardData>().LengthToIcon();
        }

        // More than four shown columns, that is all five, use the taller 245 panel moved to y −45;
        // otherwise the 150 panel at y 0.
        if(rewardActiveCount > 4)
        {
            m_Popup_Post_All_Reward_Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(560, 245);
            m_Popup_Post_All_Reward_Panel.transform.DOMoveY(-45, 0);
        }
        else
        {
            m_Popup_Post_All_Reward_Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(560, 150);
            m_Popup_Post_All_Reward_Panel.transform.DOMoveY(0, 0);
        }

        // Totals are granted once, not per post; two posts of 100 and 50 ruby give one
        // Update_Add_Gem(150).
        UserDataScript.instance.Update_Add_Gem(ruby);
        UserDataScript.instance.Update_Add_Gold(gold);
        UserDataScript.instance.Update_Add_Soulstone(refreshstone);

        UserDataScript.instance.Update_Add_Goldbone(goldbone);
        UserDataScript.instance.Update_Add_GoldKey(goldkey);

        Debug.Log("Post Save : " + UserPostDataJson.instance.List_User_Post.Count);

        Get_PostList();
        Check_New_Post();
    }

    //로컬 우편
    public void SendPost(int index) //PostItem의 index
    {
        // If no template has this index, templateIndex stays 0 and the first template is sent.
        int templateIndex = 0;

        for (int i = 0; i < PostDataJson.instance.List_PostItem.Count; i++)
        {
            if (PostDataJson.instance.List_PostItem[i].index == index)
            {
                templateIndex = i;
                break;
            }
        }

        // The post keeps the template's index, so copies of one template share it and
        // ReceiveAdminPost claims the first waiting match.
        int post_index = PostDataJson.instance.List_PostItem[templateIndex].index;
        string post_title = PostDataJson.instance.List_PostItem[templateIndex].post_title;
        string post_content = PostDataJson.instance.List_PostItem[templateIndex].post_content;
        int post_ruby = PostDataJson.instance.List_PostItem[templateIndex].post_ruby;
        double post_gold = PostDataJson.instance.List_PostItem[templateIndex].post_gold;
        double post_refreshstone = PostDataJson.instance.List_PostItem[templateIndex].post_refreshstone;
        double post_goldbone = PostDataJson.instance.List_PostItem[templateIndex].post_goldbone;
        int post_goldkey = PostDataJson.instance.List_PostItem[templateIndex].post_goldkey;
        int post_costume = PostDataJson.instance.List_PostItem[templateIndex].post_costume;
        double post_buff = PostDataJson.instance.List_PostItem[templateIndex].post_buff;

        BackendReturnObject bro = Backend.Utils.GetServerTime();
        // Without the server time the post is dated by the device clock.
        string time = bro.IsSuccess() ? bro.GetReturnValuetoJSON()["utcTime"].ToString() : DateTime.UtcNow.ToString("o");
        // The time is stored as display text; Get_PostList parses it again, so it must read back
        // under the same culture.
        DateTime dateValue = DateTime.Parse(time);
        string shortTime = dateValue.ToString();

        UserPostDataJson.instance.List_User_Post.Add(new PostData(post_index, post_title, post_content, post_ruby, post_gold, 
                                                                    post_refreshstone, post_goldbone, post_goldkey, post_costume, post_buff, shortTime));
        UserPostDataJson.instance.Save_Json_User_Post();

        BackEnd.Param param = new BackEnd.Param();
        param.Add("Post_Local_Title", post_title);
        param.Add("Post_Local_Ruby", post_ruby);
        param.Add("Post_Local_Gold", post_gold);
        param.Add("Post_Local_Soulstone", post_refreshstone);
        param.Add("Post_Local_Goldbone", post_goldbone);
        param.Add("Post_Local_Goldkey", post_goldkey);
        param.Add("Post_Local_Costume", post_costume);
        param.Add("Post_Local_Buff", post_buff);
        param.Add("Post_Local_Time", shortTime);

        Backend.GameInfo.InsertLog("Send Post - Local", param);

        // Only the icon is updated; the list shows the new post at the next Get_PostList.
        Check_New_Post();
    }

    /// <summary>
    /// Adds an attendance reward post for one currency chosen by item; an unknown item gives a post
    /// with every amount 0, and ruby or goldkey values are truncated to int, so 2.9 becomes 2.
    /// </summary>
    public void SendPost_Item(string item, string day, double value, string time)
    {
        int ruby = 0;
        double goldbone = 0;
        double refreshstone = 0;
        int goldkey = 0;

        string title = "출석 체크 보상";
        string content = day + "일차 출석 보상";

        switch(item)
        {
            case "Ruby":
                ruby = (int)value;
                break;
            case "Goldbone":
                goldbone = value;
                break;
            case "SoulStone":
                refreshstone = value;
                break;
            case "GoldKey":
                goldkey = (int)value;
                break;
        }

        // Each attendance post takes the first index from 1000 that no waiting post or post template uses,
        // so the post that is opened is the one claimed.
        int index = 1000;
        while (UserPostDataJson.instance.List_User_Post.Exists(p => p.index == index) || PostDataJson.instance.List_PostItem.Exists(p => p.index == index)) index++;
        // Gold, costume and buff are always 0 here, and the time is stored exactly as passed in;
        // for example, with posts 1000 and 1001 waiting, this one takes 1002.
        UserPostDataJson.instance.List_User_Post.Add(new PostData(index, title, content, ruby, 0, refreshstone, goldbone, goldkey, 0, 0, time));
        UserPostDataJson.instance.Save_Json_User_Post();

        BackEnd.Param param = new BackEnd.Param();
        param.Add("Post_Local_Title", title);
        param.Add("Post_Local_Ruby", ruby);
        param.Add("Post_Local_Gold", 0);
        param.Add("Post_Local_Soulstone", refreshstone);
        param.Add("Post_Local_Goldbone", goldbone);
        param.Add("Post_Local_Goldkey", goldkey);
        param.Add("Post_Local_Costume", 0);
        param.Add("Post_Local_Buff", 0);
        param.Add("Post_Local_Time", time);

        Backend.GameInfo.InsertLog("Send Post - Local", param);

        Check_New_Post();
    }


    ///Post 오브젝트 Pool 기능 구현
    GameObject GetPooled_Post_Item()
    {
        // Returns the first hidden row; callers must activate it at once, or the next call returns
        // the same row.
        for (int i = 0; i < post_rows.Count; i++)
        {
            if (!post_rows[i].activeInHierarchy)
            {
                return post_rows[i];
            }
        }

        // Every row is in use: the pool grows by one.
        GameObject postRow = Instantiate(m_post);
        postRow.transform.SetParent(m_post_panel);
        postRow.transform.localScale = Vector3.one;
        // The new row stays in the pool for later rebuilds.
        post_rows.Add(postRow);
        return postRow;
    }
}
