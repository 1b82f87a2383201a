// Stand-in of the BackEnd server SDK for running the game here: Backend.Social (gamer lookup and
// the mailbox, Backend.Social.Post) and Backend.Coupon. Admin posts and coupons come from the
// server settings; what each account received, was sent or used is kept on the account.
using System;
using LitJson;
using static BackEnd.BackendServer;

namespace BackEnd
{
    public static partial class Backend
    {
        public static readonly BackendSocial Social = new BackendSocial();
        public static readonly BackendCoupon Coupon = new BackendCoupon();
    }

    /// <summary>What a user post carries: text, and the item as a column of a row the sender inserted.</summary>
    public class PostItem
    {
        public string Title;
        public string Content;
        public string TableName;
        public string RowInDate;
        public string Column;
    }

    public enum goodsType
    {
        gold,
        point,
        gem,
        guildVault1,
        guildVault2,
        guildVault3
    }

    public partial class BackendSocial
    {
        public readonly BackendPost Post = new BackendPost();

        /// <summary>{"rows":[{"inDate":{"S":..}}]} for the account with this nickname; empty rows if none.</summary>
        public BackendReturnObject GetGamerIndateByNickname(string nickname) => AsUser(account =>
        {
            JsonData rows = NewArray();
            JsonData holder = string.IsNullOrEmpty(nickname) ? null : Find("nickname", nickname);
            if (holder != null)
            {
                rows.Add(Obj("inDate", Obj("S", Str(holder, "inDate"))));
            }
            return Ok("200", Obj("rows", rows));
        });

        public void GetGamerIndateByNickname(string nickname, Action<BackendReturnObject> callback)
            => callback?.Invoke(GetGamerIndateByNickname(nickname));
    }

    /// <summary>
    /// The mailbox. Admin posts are the settings' "adminPosts"; an account receives each once
    /// (its "receivedAdminPosts" inDates). User posts sit typed in the recipient's "userPosts"
    /// until received or deleted.
    /// </summary>
    public class BackendPost
    {
        /// <summary>{"fromAdmin":[admin posts not yet received], "fromUser":[posts sent to this account]}.</summary>
        public BackendReturnObject GetPostList() => AsUser(account =>
        {
            JsonData value = Obj("fromAdmin", Pending(account));
            value["fromUser"] = Copy(ArrayOf(account, "userPosts"));
            return Ok("200", value);
        });

        public void GetPostList(Action<BackendReturnObject> callback) => callback?.Invoke(GetPostList());

        /// <summary>Marks the admin post received; answers {"item":{"M":..}}. 404 if unknown or already received.</summary>
        public BackendReturnObject ReceiveAdminPostItem(string inDate) => AsUser(account =>
        {
            foreach (JsonData row in Pending(account))
            {
                if (Str(row["inDate"], "S") == inDate)
                {
                    ArrayOf(account, "receivedAdminPosts").Add(inDate);
                    Save();
                    return Ok("200", Obj("item", row["item"]));
                }
            }
            return Fail("404", "NotFoundException: no admin post with this inDate to receive");
        });

        public void ReceiveAdminPostItem(string inDate, Action<BackendReturnObject> callback)
            => callback?.Invoke(ReceiveAdminPostItem(inDate));

        /// <summary>Receives every pending admin post; answers {"fromAdmin":[the posts received]}.</summary>
        public BackendReturnObject ReceiveAdminPostAll() => AsUser(account =>
        {
            JsonData rows = Pending(account);
            foreach (JsonData row in rows)
            {
                ArrayOf(account, "receivedAdminPosts").Add(Str(row["inDate"], "S"));
            }
            Save();
            return Ok("200", Obj("fromAdmin", rows));
        });

        public void ReceiveAdminPostAll(Action<BackendReturnObject> callback) => callback?.Invoke(ReceiveAdminPostAll());

        /// <summary>Takes the user post out of the mailbox; answers {"item": the typed column value}. 404 if none.</summary>
        public BackendReturnObject ReceiveUserPostItem(string inDate) => TakeUserPost(inDate, post => Ok("200", Obj("item", post["item"])));

        public void ReceiveUserPostItem(string inDate, Action<BackendReturnObject> callback)
            => callback?.Invoke(ReceiveUserPostItem(inDate));

        /// <summary>Removes the user post from the mailbox unreceived (204). 404 if none.</summary>
        public BackendReturnObject DeleteUserPostItem(string inDate) => TakeUserPost(inDate, post => Ok("204"));

        public void DeleteUserPostItem(string inDate, Action<BackendReturnObject> callback)
            => callback?.Invoke(DeleteUserPostItem(inDate));

        /// <summary>
        /// Delivers a post to the account with this inDate (404 if none). Its item is the Column of
        /// the sender's row RowInDate in TableName (404 if there is no such row or column).
        /// </summary>
        public BackendReturnObject SendPost(string gamerIndate, PostItem postItem) => AsUser(account =>
        {
            if (postItem == null || string.IsNullOrEmpty(postItem.Title) || string.IsNullOrEmpty(postItem.TableName)
                || string.IsNullOrEmpty(postItem.Column))
            {
                return Fail("400", "BadParameterException: post needs Title, TableName and Column");
            }
            JsonData recipient = string.IsNullOrEmpty(gamerIndate) ? null : Find("inDate", gamerIndate);
            if (recipient == null)
            {
                return Fail("404", "NotFoundException: no gamer with this inDate");
            }
            JsonData rows = TableRows(postItem.TableName);
            int at = IndexOf(rows, postItem.RowInDate, "inDate");
            JsonData row = at < 0 ? null : rows[at];
            if (row == null || Str(row["owner_inDate"], "S") != Str(account, "inDate") || !row.ContainsKey(postItem.Column))
            {
                return Fail("404", "NotFoundException: no such row or column of the sender");
            }
            string inDate = NewInDate();
            JsonData post = Obj("inDate", Obj("S", inDate));
            post["title"] = Obj("S", postItem.Title);
            post["content"] = Obj("S", postItem.Content ?? "");
            post["sender"] = Obj("S", Str(account, "inDate"));
            post["senderNickname"] = BackendSocial.Gamer(Str(account, "inDate"))["nickname"];
            post["tableName"] = Obj("S", postItem.TableName);
            post["rowInDate"] = Obj("S", postItem.RowInDate);
            post["column"] = Obj("S", postItem.Column);
            post["item"] = Copy(row[postItem.Column]);
            ArrayOf(recipient, "userPosts").Add(post);
            Save();
            return Ok("204", null, inDate);
        });

        public void SendPost(string gamerIndate, PostItem postItem, Action<BackendReturnObject> callback)
            => callback?.Invoke(SendPost(gamerIndate, postItem));

        /// <summary>The admin posts this account has not received, typed like GetPostList answers them.</summary>
        private static JsonData Pending(JsonData account)
        {
            JsonData received = ArrayOf(account, "receivedAdminPosts");
            JsonData rows = NewArray();
            foreach (JsonData post in Root["adminPosts"])
            {
                string inDate = Str(post, "inDate");
                if (inDate == null || IndexOf(received, inDate) >= 0)
                {
                    continue;
                }
                JsonData row = Obj("inDate", Obj("S", inDate));
                row["title"] = Obj("S", Str(post, "title") ?? "");
                row["content"] = Obj("S", Str(post, "content") ?? "");
                JsonData item = NewObject();
                if (post.ContainsKey("item") && post["item"] != null && post["item"].IsObject)
                {
                    foreach (string key in post["item"].Keys)
                    {
                        item[key] = Obj("S", Str(post["item"], key) ?? "");
                    }
                }
                row["item"] = Obj("M", item);
                rows.Add(row);
            }
            return rows;
        }

        private static BackendReturnObject TakeUserPost(string inDate, Func<JsonData, BackendReturnObject> answer) => AsUser(account =>
        {
            JsonData posts = ArrayOf(account, "userPosts");
            int at = IndexOf(posts, inDate, "inDate");
            if (at < 0)
            {
                return Fail("404", "NotFoundException: no user post with this inDate");
            }
            JsonData post = posts[at];
            RemoveAt(posts, at);
            Save();
            return answer(post);
        });
    }

    /// <summary>
    /// Coupons are the settings' "coupons" ({"code", "postIndex"}); each account may use a code
    /// once (its "usedCoupons").
    /// </summary>
    public class BackendCoupon
    {
        /// <summary>200 with the coupon ({"code","postIndex"}); 409 if this account used it; 404 for an unknown code.</summary>
        public BackendReturnObject UseCoupon(string code) => AsUser(account =>
        {
            int at = string.IsNullOrEmpty(code) ? -1 : IndexOf(Root["coupons"], code, "code");
            if (at < 0)
            {
                return Fail("404", "NotFoundException: no coupon with this code");
            }
            JsonData used = ArrayOf(account, "usedCoupons");
            if (IndexOf(used, code) >= 0)
            {
                return Fail("409", "DuplicatedParameterException: coupon already used by this account");
            }
            used.Add(code);
            Save();
            return Ok("200", Copy(Root["coupons"][at]));
        });
    }
}
