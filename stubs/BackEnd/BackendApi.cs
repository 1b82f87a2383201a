// Stand-in of the BackEnd server SDK for running the game here: the call groups reached as
// Backend.Utils, Backend.Android, Backend.BMember, Backend.GameInfo and Backend.Chart (Social and
// Coupon are in BackendSocial.cs). Each call reads or changes BackendServer; the callback forms
// run the call and invoke the callback at once.
using System;
using System.Globalization;
using LitJson;
using static BackEnd.BackendServer;

namespace BackEnd
{
    /// <summary>
    /// Answers the game's BackEnd calls from the account, table, log and chart data held in
    /// BackendServer instead of sending requests over the network: each call builds its reply with
    /// Ok or Fail, calls that need a logged-in account go through AsUser, and every change is
    /// followed by Save. Sign-up, login and federation sign-in all end in Enter, which stores etc,
    /// logs the account in and answers with its inDate; SaveToken accepts only such a successful
    /// result whose inDate still names an account.
    /// </summary>
    public class BackendUtils
    {
        public BackendReturnObject GetLatestVersion()
            => Run(() => Ok("200", Obj("version", Text(Str(Root, "version")))));

        /// <summary>Test hook, set only by tests: added to the server time, to stand for later server
        /// days (the attendance checks). Zero otherwise.</summary>
        public static TimeSpan TestClockOffset;

        public BackendReturnObject GetServerTime()
            => Run(() => Ok("200", Obj("utcTime", (DateTime.UtcNow + TestClockOffset).ToString("o", CultureInfo.InvariantCulture))));
    }

    public class BackendAndroid
    {
        /// <summary>Stores this device's token on the logged-in account.</summary>
        public BackendReturnObject PutDeviceToken() => SetToken(true);

        public BackendReturnObject DeleteDeviceToken() => SetToken(false);

        private static BackendReturnObject SetToken(bool put) => AsUser(account =>
        {
            account["deviceToken"] = put ? Text(DeviceId()) : null;
            Save();
            return Ok("204");
        });
    }

    /// <summary>
    /// Accounts are keyed by custom id, or by federation type + token; each has a unique inDate.
    /// </summary>
    public class BackendMember
    {
        public BackendReturnObject CustomSignUp(string id, string pw) => Run(() =>
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(pw))
            {
                return Fail("400", "BadParameterException: id and password are required");
            }
            if (Find("customId", id) != null)
            {
                return Fail("409", "DuplicatedParameterException: customId already exists");
            }
            JsonData account = NewAccount();
            account["customId"] = id;
            account["customPassword"] = Hash(pw);
            return Enter(account, "201", null);
        });

        public BackendReturnObject CustomLogin(string id, string pw) => CustomLogin(id, pw, null);

        public BackendReturnObject CustomLogin(string id, string pw, string etc) => Run(() =>
        {
            JsonData account = Find("customId", id);
            if (account == null)
            {
                return Fail("404", "NotFoundException: no account with this customId");
            }
            if (Str(account, "customPassword") != Hash(pw))
            {
                return Fail("401", "BadUnauthorizedException: wrong customPassword");
            }
            return Enter(account, "200", etc);
        });

        /// <summary>Signs up (201) or logs in (200) the account keyed by type + token.</summary>
        public BackendReturnObject AuthorizeFederation(string token, FederationType type, string etc) => Run(() =>
        {
            if (string.IsNullOrEmpty(token))
            {
                return Fail("400", "BadParameterException: federation token is required");
            }
            JsonData account = Find("federationType", type.ToString(), "federationId", token);
            if (account != null)
            {
                return Enter(account, "200", etc);
            }
            account = NewAccount();
            account["federationType"] = type.ToString();
            account["federationId"] = token;
            return Enter(account, "201", etc);
        });

        public void AuthorizeFederation(string token, FederationType type, string etc, Action<BackendReturnObject> callback)
            => callback?.Invoke(AuthorizeFederation(token, type, etc));

        public BackendReturnObject UpdateEmail(string token, FederationType type) => AsUser(account =>
        {
            account["email"] = type + ":" + token;
            Save();
            return Ok("204");
        });

        public void UpdateEmail(string token, FederationType type, Action<BackendReturnObject> callback)
            => callback?.Invoke(UpdateEmail(token, type));

        /// <summary>Keeps the session of a successful login, so a later run starts logged in.</summary>
        public BackendReturnObject SaveToken(BackendReturnObject bro) => Run(() =>
        {
            if (bro == null || !bro.IsSuccess() || Find("inDate", bro.GetInDate()) == null)
            {
                return Fail("400", "BadParameterException: not a successful login result");
            }
            KeepSession(bro.GetInDate());
            return Ok("200", null, bro.GetInDate());
        });

        /// <summary>Links the logged-in custom account to the federation key type + token.</summary>
        public BackendReturnObject ChangeCustomToFederation(string token, FederationType type) => AsUser(account =>
        {
            if (Str(account, "customId") == null || Str(account, "federationId") != null)
            {
                return Fail("403", "ForbiddenException: not a custom-only account");
            }
            if (string.IsNullOrEmpty(token))
            {
                return Fail("400", "BadParameterException: federation token is required");
            }
            if (Find("federationType", type.ToString(), "federationId", token) != null)
            {
                return Fail("409", "DuplicatedParameterException: federation already has an account");
            }
            account["federationType"] = type.ToString();
            account["federationId"] = token;
            Save();
            return Ok("204", null, Str(account, "inDate"));
        });

        public void ChangeCustomToFederation(string token, FederationType type, Action<BackendReturnObject> callback)
            => callback?.Invoke(ChangeCustomToFederation(token, type));

        public BackendReturnObject GetUserInfo() => AsUser(account =>
        {
            JsonData row = NewObject();
            foreach (string key in new[] { "inDate", "nickname", "federationId" })
            {
                row[key] = Text(Str(account, key));
            }
            return Ok("200", Obj("row", row), Str(account, "inDate"));
        });

        /// <summary>Sets the nickname of the logged-in account; 409 if another account has it.</summary>
        public BackendReturnObject CreateNickname(bool isCheck, string nickname) => AsUser(account =>
        {
            if (string.IsNullOrWhiteSpace(nickname))
            {
                return Fail("400", "BadParameterException: nickname is empty");
            }
            JsonData holder = Find("nickname", nickname);
            if (holder != null && holder != account)
            {
                return Fail("409", "DuplicatedParameterException: nickname is taken");
            }
            account["nickname"] = nickname;
            Save();
            return Ok("204");
        });

        private static BackendReturnObject Enter(JsonData account, string status, string etc)
        {
            if (etc != null)
            {
                account["etc"] = etc;
            }
            LogIn(account);
            Save();
            return Ok(status, Obj("inDate", Str(account, "inDate")), Str(account, "inDate"));
        }
    }

    public partial class BackendGameInfo
    {
        /// <summary>Appends {inDate, logName, gamerInDate, time, values} to the server's logs.</summary>
        public BackendReturnObject InsertLog(string logName, Param param) => AsUser(account =>
        {
            if (string.IsNullOrEmpty(logName))
            {
                return Fail("400", "BadParameterException: logName is empty");
            }
            JsonData log = NewObject();
            log["inDate"] = NewInDate();
            log["logName"] = logName;
            log["gamerInDate"] = Str(account, "inDate");
            log["time"] = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
            log["values"] = param == null ? NewObject() : Copy(param.Values);
            Root["logs"].Add(log);
            Save();
            return Ok("204", null, Str(log, "inDate"));
        });

        public void InsertLog(string logName, Param param, Action<BackendReturnObject> callback)
            => callback?.Invoke(InsertLog(logName, param));

        /// <summary>
        /// Stores the typed columns as a new row of the table, owned by the logged-in account; the
        /// row gets "inDate", "owner_inDate" and "updatedAt" as {"S":..}. Answers {"inDate":..}.
        /// </summary>
        public BackendReturnObject Insert(string table, Param param) => AsUser(account =>
        {
            if (string.IsNullOrEmpty(table))
            {
                return Fail("400", "BadParameterException: table is empty");
            }
            JsonData row = param == null ? NewObject() : Copy(param.Values);
            string inDate = NewInDate();
            row["inDate"] = Obj("S", inDate);
            row["owner_inDate"] = Obj("S", Str(account, "inDate"));
            row["updatedAt"] = Obj("S", inDate);
            ArrayOf(Root["tables"], table).Add(row);
            Save();
            return Ok("200", Obj("inDate", inDate), inDate);
        });

        public void Insert(string table, Param param, Action<BackendReturnObject> callback)
            => callback?.Invoke(Insert(table, param));

        /// <summary>{"rows":[the logged-in account's rows of the table, newest first]}; empty rows if none.</summary>
        public BackendReturnObject GetPrivateContents(string table)
            => AsUser(account => Ok("200", Obj("rows", Newest(table, int.MaxValue, Str(account, "inDate")))));

        public void GetPrivateContents(string table, Action<BackendReturnObject> callback)
            => callback?.Invoke(GetPrivateContents(table));
    }

    public partial class BackendChart
    {
        public BackendReturnObject GetChartList() => Run(() =>
        {
            JsonData rows = NewArray();
            foreach (JsonData chart in Root["charts"])
            {
                JsonData row = Obj("chartName", Obj("S", Str(chart, "chartName") ?? ""));
                row["selectedChartFile"] = Obj("M", Obj("uuid", Obj("S", Str(chart, "uuid") ?? "")));
                rows.Add(row);
            }
            return Ok("200", Obj("rows", rows));
        });

        public void GetChartList(Action<BackendReturnObject> callback) => callback?.Invoke(GetChartList());

        /// <summary>The rows of the chart file with this uuid, each column as {"S":"value"}.</summary>
        public BackendReturnObject GetChartContents(string uuid) => Run(() =>
        {
            foreach (JsonData chart in Root["charts"])
            {
                if (Str(chart, "uuid") != uuid)
                {
                    continue;
                }
                JsonData rows = NewArray();
                foreach (JsonData source in chart["rows"])
                {
                    JsonData row = NewObject();
                    foreach (string column in source.Keys)
                    {
                        row[column] = Obj("S", Str(source, column) ?? "");
                    }
                    rows.Add(row);
                }
                return Ok("200", Obj("rows", rows));
            }
            return Fail("404", "NotFoundException: no chart file with this uuid");
        });

        public void GetChartContents(string uuid, Action<BackendReturnObject> callback)
            => callback?.Invoke(GetChartContents(uuid));
    }
}
