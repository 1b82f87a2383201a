// Stand-in of the BackEnd server SDK for running the game here: the social calls between gamers,
// Backend.Social.Friend, Backend.Social.Message and Backend.Social.Guild. The server keeps them
// beside the accounts: "friendRequests" {from, to, createdAt}, "friends" {a, b, createdAt},
// "messages" {inDate, from, to, content, isRead, fromDeleted, toDeleted} and "guilds" {inDate,
// guildName, masterInDate, viceMasters, members, applicants, values (typed columns), goods}.
// Gamers are named by their account inDate; answers are typed like the other calls.
using System;
using LitJson;
using static BackEnd.BackendServer;

namespace BackEnd
{
    public partial class BackendSocial
    {
        public readonly BackendFriend Friend = new BackendFriend();
        public readonly BackendMessage Message = new BackendMessage();
        public readonly BackendGuild Guild = new BackendGuild();

        /// <summary>{key:{"S":inDate}, "nickname":{"S"} or {"NULL":true}} for a gamer.</summary>
        internal static JsonData Gamer(string inDate, string key = "inDate")
        {
            JsonData row = Obj(key, Obj("S", inDate));
            string nickname = Str(Find("inDate", inDate), "nickname");
            row["nickname"] = nickname == null ? Obj("NULL", true) : Obj("S", nickname);
            return row;
        }

        internal static BackendReturnObject NoGamer() => Fail("404", "NotFoundException: no gamer with this inDate");
    }

    /// <summary>A request waits until the receiver accepts or rejects it, or the sender revokes it.</summary>
    public class BackendFriend
    {
        private static JsonData Requests => ArrayOf(Root, "friendRequests");
        private static JsonData Friends => ArrayOf(Root, "friends");

        /// <summary>204; 404 for an unknown gamer, 400 for oneself, 409 if already friends or a request is pending either way.</summary>
        public BackendReturnObject RequestFriend(string gamerIndate) => AsUser(me =>
        {
            string self = Str(me, "inDate");
            if (string.IsNullOrEmpty(gamerIndate) || Find("inDate", gamerIndate) == null)
            {
                return BackendSocial.NoGamer();
            }
            if (gamerIndate == self)
            {
                return Fail("400", "BadParameterException: a gamer cannot befriend themselves");
            }
            if (FriendAt(self, gamerIndate) >= 0 || Where(Requests, "from", self, "to", gamerIndate) >= 0
                || Where(Requests, "from", gamerIndate, "to", self) >= 0)
            {
                return Fail("409", "DuplicatedParameterException: already friends or a request is pending");
            }
            JsonData request = NewObject();
            request["from"] = self;
            request["to"] = gamerIndate;
            request["createdAt"] = NewInDate();
            Requests.Add(request);
            Save();
            return Ok("204");
        });

        public void RequestFriend(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(RequestFriend(gamerIndate));

        /// <summary>{"rows":[the senders of the requests to me, newest first]}.</summary>
        public BackendReturnObject GetReceivedRequestList() => RequestList("to", "from");

        public void GetReceivedRequestList(Action<BackendReturnObject> callback) => callback?.Invoke(GetReceivedRequestList());

        /// <summary>{"rows":[the receivers of my requests, newest first]}.</summary>
        public BackendReturnObject GetSentRequestList() => RequestList("from", "to");

        public void GetSentRequestList(Action<BackendReturnObject> callback) => callback?.Invoke(GetSentRequestList());

        /// <summary>Takes back my request to this gamer (204); 404 if none.</summary>
        public BackendReturnObject RevokeSentRequest(string gamerIndate) => TakeRequest(gamerIndate, true, null);

        public void RevokeSentRequest(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(RevokeSentRequest(gamerIndate));

        /// <summary>Makes the sender of a request to me a friend (204); 404 if there is no such request.</summary>
        public BackendReturnObject AcceptFriend(string gamerIndate) => TakeRequest(gamerIndate, false, self =>
        {
            JsonData pair = NewObject();
            pair["a"] = gamerIndate;
            pair["b"] = self;
            pair["createdAt"] = NewInDate();
            Friends.Add(pair);
        });

        public void AcceptFriend(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(AcceptFriend(gamerIndate));

        /// <summary>Drops a request to me (204); 404 if none.</summary>
        public BackendReturnObject RejectFriend(string gamerIndate) => TakeRequest(gamerIndate, false, null);

        public void RejectFriend(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(RejectFriend(gamerIndate));

        /// <summary>{"rows":[my friends with "createdAt", newest first]}.</summary>
        public BackendReturnObject GetFriendList() => AsUser(me =>
        {
            string self = Str(me, "inDate");
            JsonData rows = NewArray();
            for (int i = Friends.Count - 1; i >= 0; i--)
            {
                JsonData pair = Friends[i];
                string other = Str(pair, "a") == self ? Str(pair, "b") : Str(pair, "b") == self ? Str(pair, "a") : null;
                if (other != null)
                {
                    JsonData row = BackendSocial.Gamer(other);
                    row["createdAt"] = Obj("S", Str(pair, "createdAt"));
                    rows.Add(row);
                }
            }
            return Ok("200", Obj("rows", rows));
        });

        public void GetFriendList(Action<BackendReturnObject> callback) => callback?.Invoke(GetFriendList());

        /// <summary>Ends a friendship (204); 404 if not friends.</summary>
        public BackendReturnObject BreakFriend(string gamerIndate) => AsUser(me =>
        {
            int at = FriendAt(Str(me, "inDate"), gamerIndate);
            if (at < 0)
            {
                return Fail("404", "NotFoundException: not a friend");
            }
            RemoveAt(Friends, at);
            Save();
            return Ok("204");
        });

        public void BreakFriend(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(BreakFriend(gamerIndate));

        private static int FriendAt(string one, string other)
            => Math.Max(Where(Friends, "a", one, "b", other), Where(Friends, "a", other, "b", one));

        private static BackendReturnObject RequestList(string mine, string theirs) => AsUser(me =>
        {
            JsonData rows = NewArray();
            for (int i = Requests.Count - 1; i >= 0; i--)
            {
                if (Str(Requests[i], mine) == Str(me, "inDate"))
                {
                    JsonData row = BackendSocial.Gamer(Str(Requests[i], theirs));
                    row["createdAt"] = Obj("S", Str(Requests[i], "createdAt"));
                    rows.Add(row);
                }
            }
            return Ok("200", Obj("rows", rows));
        });

        /// <summary>Removes the request between me and the gamer (mine to them if sent, else theirs to me).</summary>
        private static BackendReturnObject TakeRequest(string gamerIndate, bool sent, Action<string> then) => AsUser(me =>
        {
            string self = Str(me, "inDate");
            int at = sent ? Where(Requests, "from", self, "to", gamerIndate)
                : Where(Requests, "from", gamerIndate, "to", self);
            if (at < 0)
            {
                return Fail("404", "NotFoundException: no friend request with this gamer");
            }
            RemoveAt(Requests, at);
            then?.Invoke(self);
            Save();
            return Ok("204");
        });
    }

    /// <summary>A message stays until both its sender and its receiver have deleted it.</summary>
    public class BackendMessage
    {
        private const int MaxLength = 100;

        private static JsonData Messages => ArrayOf(Root, "messages");

        /// <summary>204 with the message's inDate; 404 for an unknown gamer, 400 for oneself or a text empty or over 100 characters.</summary>
        public BackendReturnObject SendMessage(string gamerIndate, string content) => AsUser(me =>
        {
            if (string.IsNullOrEmpty(gamerIndate) || Find("inDate", gamerIndate) == null)
            {
                return BackendSocial.NoGamer();
            }
            if (gamerIndate == Str(me, "inDate") || string.IsNullOrEmpty(content) || content.Length > MaxLength)
            {
                return Fail("400", "BadParameterException: a message goes to another gamer with 1 to 100 characters");
            }
            JsonData message = NewObject();
            message["inDate"] = NewInDate();
            message["from"] = Str(me, "inDate");
            message["to"] = gamerIndate;
            message["content"] = content;
            message["isRead"] = false;
            message["fromDeleted"] = false;
            message["toDeleted"] = false;
            Messages.Add(message);
            Save();
            return Ok("204", null, Str(message, "inDate"));
        });

        public void SendMessage(string gamerIndate, string content, Action<BackendReturnObject> callback)
            => callback?.Invoke(SendMessage(gamerIndate, content));

        /// <summary>{"rows":[messages to me, newest first: inDate, sender, nickname, content, isRead]}.</summary>
        public BackendReturnObject GetReceivedMessageList() => List(false);

        public void GetReceivedMessageList(Action<BackendReturnObject> callback) => callback?.Invoke(GetReceivedMessageList());

        /// <summary>{"rows":[messages from me, newest first: inDate, receiver, nickname, content, isRead]}.</summary>
        public BackendReturnObject GetSentMessageList() => List(true);

        public void GetSentMessageList(Action<BackendReturnObject> callback) => callback?.Invoke(GetSentMessageList());

        /// <summary>{"row": the message}, marking it read; 404 if I have no such received message.</summary>
        public BackendReturnObject GetReceivedMessage(string inDate) => WithMessage(inDate, false, message =>
        {
            message["isRead"] = true;
            Save();
            return Ok("200", Obj("row", Row(message, false)));
        });

        public void GetReceivedMessage(string inDate, Action<BackendReturnObject> callback) => callback?.Invoke(GetReceivedMessage(inDate));

        /// <summary>{"row": the message}; 404 if I have no such sent message.</summary>
        public BackendReturnObject GetSentMessage(string inDate) => WithMessage(inDate, true, message => Ok("200", Obj("row", Row(message, true))));

        public void GetSentMessage(string inDate, Action<BackendReturnObject> callback) => callback?.Invoke(GetSentMessage(inDate));

        public BackendReturnObject DeleteReceivedMessage(string inDate) => WithMessage(inDate, false, message => Delete(message, "toDeleted"));

        public void DeleteReceivedMessage(string inDate, Action<BackendReturnObject> callback) => callback?.Invoke(DeleteReceivedMessage(inDate));

        public BackendReturnObject DeleteSentMessage(string inDate) => WithMessage(inDate, true, message => Delete(message, "fromDeleted"));

        public void DeleteSentMessage(string inDate, Action<BackendReturnObject> callback) => callback?.Invoke(DeleteSentMessage(inDate));

        private static BackendReturnObject Delete(JsonData message, string flag)
        {
            message[flag] = true;
            if ((bool)message["toDeleted"] && (bool)message["fromDeleted"])
            {
                RemoveAt(Messages, IndexOf(Messages, Str(message, "inDate"), "inDate"));
            }
            Save();
            return Ok("204");
        }

        private static bool Mine(JsonData message, JsonData me, bool sent)
            => Str(message, sent ? "from" : "to") == Str(me, "inDate") && !(bool)message[sent ? "fromDeleted" : "toDeleted"];

        private static JsonData Row(JsonData message, bool sent)
        {
            JsonData row = BackendSocial.Gamer(Str(message, sent ? "to" : "from"), sent ? "receiverInDate" : "senderInDate");
            row["inDate"] = Obj("S", Str(message, "inDate"));
            row["content"] = Obj("S", Str(message, "content"));
            row["isRead"] = Obj("BOOL", (bool)message["isRead"]);
            return row;
        }

        private static BackendReturnObject List(bool sent) => AsUser(me =>
        {
            JsonData rows = NewArray();
            for (int i = Messages.Count - 1; i >= 0; i--)
            {
                if (Mine(Messages[i], me, sent))
                {
                    rows.Add(Row(Messages[i], sent));
                }
            }
            return Ok("200", Obj("rows", rows));
        });

        private static BackendReturnObject WithMessage(string inDate, bool sent, Func<JsonData, BackendReturnObject> call) => AsUser(me =>
        {
            int at = string.IsNullOrEmpty(inDate) ? -1 : IndexOf(Messages, inDate, "inDate");
            if (at < 0 || !Mine(Messages[at], me, sent))
            {
                return Fail("404", "NotFoundException: no such message");
            }
            return call(Messages[at]);
        });
    }

    /// <summary>
    /// A gamer belongs to at most one guild. Its master (and vice masters) handle applicants and
    /// members; only the master modifies the guild, names masters and spends its goods.
    /// </summary>
    public class BackendGuild
    {
        private static JsonData Guilds => ArrayOf(Root, "guilds");

        public BackendReturnObject CreateGuild(string guildName) => CreateGuild(guildName, null);

        /// <summary>The logged-in gamer founds a guild and is its master (204 with its inDate); 409 if in a guild or the name is taken.</summary>
        public BackendReturnObject CreateGuild(string guildName, Param param) => AsUser(me =>
        {
            string self = Str(me, "inDate");
            if (string.IsNullOrWhiteSpace(guildName))
            {
                return Fail("400", "BadParameterException: guildName is empty");
            }
            if (GuildOf(self) != null || IndexOf(Guilds, guildName, "guildName") >= 0)
            {
                return Fail("409", "DuplicatedParameterException: already in a guild, or the guild name is taken");
            }
            JsonData guild = NewObject();
            guild["inDate"] = NewInDate();
            guild["guildName"] = guildName;
            guild["masterInDate"] = self;
            guild["viceMasters"] = NewArray();
            guild["members"] = NewArray();
            guild["members"].Add(self);
            guild["applicants"] = NewArray();
            guild["values"] = param == null ? NewObject() : Copy(param.Values);
            guild["goods"] = NewObject();
            Guilds.Add(guild);
            Unapply(self);
            Save();
            return Ok("204", null, Str(guild, "inDate"));
        });

        public void CreateGuild(string guildName, Param param, Action<BackendReturnObject> callback)
            => callback?.Invoke(CreateGuild(guildName, param));

        /// <summary>{"rows":[every guild, newest first: inDate, guildName, memberCount, masterNickname]}.</summary>
        public BackendReturnObject GetGuildList() => AsUser(me =>
        {
            JsonData rows = NewArray();
            for (int i = Guilds.Count - 1; i >= 0; i--)
            {
                JsonData row = Obj("inDate", Obj("S", Str(Guilds[i], "inDate")));
                row["guildName"] = Obj("S", Str(Guilds[i], "guildName"));
                row["memberCount"] = Obj("N", Guilds[i]["members"].Count.ToString());
                row["masterNickname"] = BackendSocial.Gamer(Str(Guilds[i], "masterInDate"))["nickname"];
                rows.Add(row);
            }
            return Ok("200", Obj("rows", rows));
        });

        public void GetGuildList(Action<BackendReturnObject> callback) => callback?.Invoke(GetGuildList());

        /// <summary>{"row": my guild}; 404 if I am in none.</summary>
        public BackendReturnObject GetMyGuildInfo() => InGuild(Role.Member, (self, guild) => Ok("200", Obj("row", Info(guild))));

        public void GetMyGuildInfo(Action<BackendReturnObject> callback) => callback?.Invoke(GetMyGuildInfo());

        /// <summary>{"row": the guild}; 404 if none.</summary>
        public BackendReturnObject GetGuildInfo(string guildIndate) => AsUser(me =>
        {
            JsonData guild = GuildAt(guildIndate);
            return guild == null ? NoGuild() : Ok("200", Obj("row", Info(guild)));
        });

        public void GetGuildInfo(string guildIndate, Action<BackendReturnObject> callback) => callback?.Invoke(GetGuildInfo(guildIndate));

        /// <summary>{"rows":[members in joining order: gamerInDate, nickname, position]}; 404 if no such guild.</summary>
        public BackendReturnObject GetGuildMemberList(string guildIndate) => AsUser(me =>
        {
            JsonData guild = GuildAt(guildIndate);
            if (guild == null)
            {
                return NoGuild();
            }
            JsonData rows = NewArray();
            foreach (JsonData member in guild["members"])
            {
                JsonData row = BackendSocial.Gamer(member.ToString(), "gamerInDate");
                row["position"] = Obj("S", Position(guild, member.ToString()).ToString());
                rows.Add(row);
            }
            return Ok("200", Obj("rows", rows));
        });

        public void GetGuildMemberList(string guildIndate, Action<BackendReturnObject> callback)
            => callback?.Invoke(GetGuildMemberList(guildIndate));

        /// <summary>Asks to join the guild (204); 404 if none, 409 if already in a guild or applied.</summary>
        public BackendReturnObject ApplyGuild(string guildIndate) => AsUser(me =>
        {
            string self = Str(me, "inDate");
            JsonData guild = GuildAt(guildIndate);
            if (guild == null)
            {
                return NoGuild();
            }
            if (GuildOf(self) != null || IndexOf(guild["applicants"], self) >= 0)
            {
                return Fail("409", "DuplicatedParameterException: already in a guild or applied to it");
            }
            guild["applicants"].Add(self);
            Save();
            return Ok("204");
        });

        public void ApplyGuild(string guildIndate, Action<BackendReturnObject> callback) => callback?.Invoke(ApplyGuild(guildIndate));

        /// <summary>{"rows":[the applicants to my guild: inDate, nickname]}; master or vice master only (403).</summary>
        public BackendReturnObject GetApplicants() => InGuild(Role.ViceMaster, (self, guild) =>
        {
            JsonData rows = NewArray();
            foreach (JsonData applicant in guild["applicants"])
            {
                rows.Add(BackendSocial.Gamer(applicant.ToString()));
            }
            return Ok("200", Obj("rows", rows));
        });

        public void GetApplicants(Action<BackendReturnObject> callback) => callback?.Invoke(GetApplicants());

        /// <summary>The applicant joins (204) and their other applications end; 404 if not an applicant, 409 if they joined another guild meanwhile.</summary>
        public BackendReturnObject ApproveApplicant(string gamerIndate) => Applicant(gamerIndate, guild =>
        {
            if (GuildOf(gamerIndate) != null)
            {
                return Fail("409", "DuplicatedParameterException: the applicant is in another guild");
            }
            guild["members"].Add(gamerIndate);
            return null;
        });

        public void ApproveApplicant(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(ApproveApplicant(gamerIndate));

        public BackendReturnObject RejectApplicant(string gamerIndate) => Applicant(gamerIndate, guild => null);

        public void RejectApplicant(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(RejectApplicant(gamerIndate));

        /// <summary>Leaves my guild (204). A master may leave only as its last member, which ends the guild (403 otherwise).</summary>
        public BackendReturnObject WithdrawGuild() => InGuild(Role.Member, (self, guild) =>
        {
            if (Position(guild, self) == Role.Master)
            {
                if (guild["members"].Count > 1)
                {
                    return Fail("403", "ForbiddenException: the master must name another master first");
                }
                RemoveAt(Guilds, IndexOf(Guilds, Str(guild, "inDate"), "inDate"));
            }
            Leave(guild, self);
            Save();
            return Ok("204");
        });

        public void WithdrawGuild(Action<BackendReturnObject> callback) => callback?.Invoke(WithdrawGuild());

        /// <summary>Removes a member (204); 404 if not a member, 403 for the master, oneself, or a vice master expelled by a vice master.</summary>
        public BackendReturnObject ExpelMember(string gamerIndate) => Member(Role.ViceMaster, gamerIndate, (self, guild) =>
        {
            Role target = Position(guild, gamerIndate);
            if (gamerIndate == self || target == Role.Master || (target == Role.ViceMaster && Position(guild, self) != Role.Master))
            {
                return Fail("403", "ForbiddenException: this member cannot be expelled by this gamer");
            }
            Leave(guild, gamerIndate);
            Save();
            return Ok("204");
        });

        public void ExpelMember(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(ExpelMember(gamerIndate));

        /// <summary>Replaces the given columns of the guild (204); master only.</summary>
        public BackendReturnObject ModifyGuild(Param param) => InGuild(Role.Master, (self, guild) =>
        {
            foreach (string key in (param ?? new Param()).Values.Keys)
            {
                guild["values"][key] = Copy(param.Values[key]);
            }
            Save();
            return Ok("204");
        });

        public void ModifyGuild(Param param, Action<BackendReturnObject> callback) => callback?.Invoke(ModifyGuild(param));

        /// <summary>Hands the guild to another member (204); the old master stays a member. Master only.</summary>
        public BackendReturnObject NominateMaster(string gamerIndate) => Member(Role.Master, gamerIndate, (self, guild) =>
        {
            if (gamerIndate == self)
            {
                return Fail("400", "BadParameterException: already the master");
            }
            guild["masterInDate"] = gamerIndate;
            Unvice(guild, gamerIndate);
            Save();
            return Ok("204");
        });

        public void NominateMaster(string gamerIndate, Action<BackendReturnObject> callback) => callback?.Invoke(NominateMaster(gamerIndate));

        /// <summary>Makes a member vice master (204); 400 for the master, 409 if already one. Master only.</summary>
        public BackendReturnObject NominateViceMaster(string gamerIndate) => Member(Role.Master, gamerIndate, (self, guild) =>
        {
            if (gamerIndate == self)
            {
                return Fail("400", "BadParameterException: the master cannot be a vice master");
            }
            if (IndexOf(guild["viceMasters"], gamerIndate) >= 0)
            {
                return Fail("409", "DuplicatedParameterException: already a vice master");
            }
            guild["viceMasters"].Add(gamerIndate);
            Save();
            return Ok("204");
        });

        public void NominateViceMaster(string gamerIndate, Action<BackendReturnObject> callback)
            => callback?.Invoke(NominateViceMaster(gamerIndate));

        /// <summary>Makes a vice master a plain member again (204); 404 if not one. Master only.</summary>
        public BackendReturnObject ReleaseViceMaster(string gamerIndate) => InGuild(Role.Master, (self, guild) =>
        {
            if (!Unvice(guild, gamerIndate))
            {
                return Fail("404", "NotFoundException: not a vice master");
            }
            Save();
            return Ok("204");
        });

        public void ReleaseViceMaster(string gamerIndate, Action<BackendReturnObject> callback)
            => callback?.Invoke(ReleaseViceMaster(gamerIndate));

        /// <summary>A member adds a positive amount to the guild's goods of that type (204).</summary>
        public BackendReturnObject ContributeGoods(goodsType type, int amount) => InGuild(Role.Member, (self, guild) =>
            amount <= 0 ? Fail("400", "BadParameterException: the amount to contribute must be positive") : AddGoods(guild, type, amount));

        public void ContributeGoods(goodsType type, int amount, Action<BackendReturnObject> callback)
            => callback?.Invoke(ContributeGoods(type, amount));

        /// <summary>The master spends goods, given as a negative amount (204); 400 for another amount, 412 if the guild has too few.</summary>
        public BackendReturnObject UseGoods(goodsType type, int amount) => InGuild(Role.Master, (self, guild) =>
        {
            if (amount >= 0)
            {
                return Fail("400", "BadParameterException: the amount to use is given as a negative number");
            }
            if (Goods(guild, type) + amount < 0)
            {
                return Fail("412", "PreconditionFailed: the guild has too few goods");
            }
            return AddGoods(guild, type, amount);
        });

        public void UseGoods(goodsType type, int amount, Action<BackendReturnObject> callback) => callback?.Invoke(UseGoods(type, amount));

        private enum Role
        {
            Member,
            ViceMaster,
            Master
        }

        private static BackendReturnObject NoGuild() => Fail("404", "NotFoundException: no such guild");

        private static JsonData GuildAt(string inDate)
        {
            int at = string.IsNullOrEmpty(inDate) ? -1 : IndexOf(Guilds, inDate, "inDate");
            return at < 0 ? null : Guilds[at];
        }

        private static JsonData GuildOf(string gamer)
        {
            foreach (JsonData guild in Guilds)
            {
                if (IndexOf(guild["members"], gamer) >= 0)
                {
                    return guild;
                }
            }
            return null;
        }

        private static Role Position(JsonData guild, string gamer)
            => Str(guild, "masterInDate") == gamer ? Role.Master : IndexOf(guild["viceMasters"], gamer) >= 0 ? Role.ViceMaster : Role.Member;

        /// <summary>Runs a call on my guild when my position is at least the given one (404 without a guild, 403 below it).</summary>
        private static BackendReturnObject InGuild(Role least, Func<string, JsonData, BackendReturnObject> call) => AsUser(me =>
        {
            string self = Str(me, "inDate");
            JsonData guild = GuildOf(self);
            if (guild == null)
            {
                return Fail("404", "NotFoundException: not in a guild");
            }
            if (Position(guild, self) < least)
            {
                return Fail("403", "ForbiddenException: the gamer's position in the guild does not allow this");
            }
            return call(self, guild);
        });

        /// <summary>As InGuild, for a call on another member of my guild (404 if they are not one).</summary>
        private static BackendReturnObject Member(Role least, string gamerIndate, Func<string, JsonData, BackendReturnObject> call)
            => InGuild(least, (self, guild) => IndexOf(guild["members"], gamerIndate ?? "") < 0
                ? Fail("404", "NotFoundException: not a member of the guild") : call(self, guild));

        /// <summary>Ends an application to my guild (204), after the approval step if any answers null.</summary>
        private static BackendReturnObject Applicant(string gamerIndate, Func<JsonData, BackendReturnObject> step)
            => InGuild(Role.ViceMaster, (self, guild) =>
            {
                int at = IndexOf(guild["applicants"], gamerIndate ?? "");
                if (at < 0)
                {
                    return Fail("404", "NotFoundException: not an applicant of the guild");
                }
                RemoveAt(guild["applicants"], at);
                BackendReturnObject failed = step(guild);
                if (failed == null && IndexOf(guild["members"], gamerIndate) >= 0)
                {
                    Unapply(gamerIndate);
                }
                Save();
                return failed ?? Ok("204");
            });

        private static void Unapply(string gamer)
        {
            foreach (JsonData guild in Guilds)
            {
                int at = IndexOf(guild["applicants"], gamer);
                if (at >= 0)
                {
                    RemoveAt(guild["applicants"], at);
                }
            }
        }

        private static bool Unvice(JsonData guild, string gamer)
        {
            int at = IndexOf(guild["viceMasters"], gamer ?? "");
            if (at >= 0)
            {
                RemoveAt(guild["viceMasters"], at);
            }
            return at >= 0;
        }

        private static void Leave(JsonData guild, string gamer)
        {
            RemoveAt(guild["members"], IndexOf(guild["members"], gamer));
            Unvice(guild, gamer);
        }

        private static int Goods(JsonData guild, goodsType type)
            => guild["goods"].ContainsKey(type.ToString()) ? (int)guild["goods"][type.ToString()] : 0;

        private static BackendReturnObject AddGoods(JsonData guild, goodsType type, int amount)
        {
            guild["goods"][type.ToString()] = Goods(guild, type) + amount;
            Save();
            return Ok("204");
        }

        /// <summary>The typed guild row: its columns, inDate, guildName, masterInDate, masterNickname,
        /// memberCount, viceMasterList {"L":[{"M":{inDate, nickname}}]} and goods {"M":{type:{"N"}}}.</summary>
        private static JsonData Info(JsonData guild)
        {
            JsonData row = Copy(guild["values"]);
            row["inDate"] = Obj("S", Str(guild, "inDate"));
            row["guildName"] = Obj("S", Str(guild, "guildName"));
            row["masterInDate"] = Obj("S", Str(guild, "masterInDate"));
            row["masterNickname"] = BackendSocial.Gamer(Str(guild, "masterInDate"))["nickname"];
            row["memberCount"] = Obj("N", guild["members"].Count.ToString());
            JsonData vices = NewArray();
            foreach (JsonData vice in guild["viceMasters"])
            {
                vices.Add(Obj("M", BackendSocial.Gamer(vice.ToString())));
            }
            row["viceMasterList"] = Obj("L", vices);
            JsonData goods = NewObject();
            foreach (string key in guild["goods"].Keys)
            {
                goods[key] = Obj("N", guild["goods"][key].ToString());
            }
            row["goods"] = Obj("M", goods);
            return row;
        }
    }
}
