// Stand-in of the BackEnd server SDK for running the game here: the rest of Backend.GameInfo
// (table list, public reads, reads by inDate, update, delete) and of Backend.Chart (the charts
// fetched with their contents and saved to PlayerPrefs). The first parts are in BackendApi.cs.
using System;
using System.Collections.Generic;
using LitJson;
using static BackEnd.BackendServer;

namespace BackEnd
{
    public partial class BackendGameInfo
    {
        private const int DefaultLimit = 10;

        /// <summary>{"tables":[the names of the tables that hold rows, sorted]}.</summary>
        public BackendReturnObject GetTableList() => AsUser(account =>
        {
            List<string> names = new List<string>(Root["tables"].Keys);
            names.Sort(StringComparer.Ordinal);
            JsonData tables = NewArray();
            foreach (string name in names)
            {
                if (Root["tables"][name].Count > 0)
                {
                    tables.Add(name);
                }
            }
            return Ok("200", Obj("tables", tables));
        });

        public void GetTableList(Action<BackendReturnObject> callback) => callback?.Invoke(GetTableList());

        /// <summary>{"rows":[every account's rows of the table, newest first, at most limit]}; 400 unless 1 ≤ limit ≤ 100.</summary>
        public BackendReturnObject GetPublicContents(string table) => Rows(table, DefaultLimit, null);

        public void GetPublicContents(string table, Action<BackendReturnObject> callback)
            => callback?.Invoke(GetPublicContents(table));

        public void GetPublicContents(string table, int limit, Action<BackendReturnObject> callback)
            => callback?.Invoke(Rows(table, limit, null));

        /// <summary>{"rows":[the rows of the table owned by that gamer, newest first]}; 404 if no such gamer.</summary>
        public BackendReturnObject GetPublicContentsByGamerIndate(string table, string gamerIndate)
            => Rows(table, DefaultLimit, gamerIndate ?? "");

        public void GetPublicContentsByGamerIndate(string table, string gamerIndate, Action<BackendReturnObject> callback)
            => callback?.Invoke(GetPublicContentsByGamerIndate(table, gamerIndate));

        /// <summary>{"rows":[the row with this inDate]}; 404 if the table has none.</summary>
        public BackendReturnObject GetContentsByIndate(string table, string inDate)
            => WithRow(table, inDate, false, (rows, at) => Ok("200", Obj("rows", List(Copy(rows[at])))));

        public void GetContentsByIndate(string table, string inDate, Action<BackendReturnObject> callback)
            => callback?.Invoke(GetContentsByIndate(table, inDate));

        /// <summary>Replaces the given columns of the logged-in account's row (204); 403 for another's row, 404 if none.</summary>
        public BackendReturnObject Update(string table, string inDate, Param param) => WithRow(table, inDate, true, (rows, at) =>
        {
            JsonData row = rows[at];
            foreach (string key in (param ?? new Param()).Values.Keys)
            {
                if (key != "inDate" && key != "owner_inDate" && key != "updatedAt")
                {
                    row[key] = Copy(param.Values[key]);
                }
            }
            row["updatedAt"] = Obj("S", NewInDate());
            Save();
            return Ok("204");
        });

        public void Update(string table, string inDate, Param param, Action<BackendReturnObject> callback)
            => callback?.Invoke(Update(table, inDate, param));

        /// <summary>Removes the logged-in account's row (204); 403 for another's row, 404 if none.</summary>
        public BackendReturnObject Delete(string table, string inDate) => WithRow(table, inDate, true, (rows, at) =>
        {
            RemoveAt(rows, at);
            Save();
            return Ok("204");
        });

        public void Delete(string table, string inDate, Action<BackendReturnObject> callback)
            => callback?.Invoke(Delete(table, inDate));

        /// <summary>{"rows": Newest(table, limit, owner)}; 400 unless 1 ≤ limit ≤ 100, 404 for an unknown owner.</summary>
        private static BackendReturnObject Rows(string table, int limit, string owner) => AsUser(account =>
        {
            if (limit < 1 || limit > 100)
            {
                return Fail("400", "BadParameterException: limit must be 1 to 100");
            }
            if (owner != null && Find("inDate", owner) == null)
            {
                return Fail("404", "NotFoundException: no gamer with this inDate");
            }
            return Ok("200", Obj("rows", Newest(table, limit, owner)));
        });

        /// <summary>Copies of the rows of the table (of one owner if given), newest first, at most limit.</summary>
        private static JsonData Newest(string table, int limit, string owner)
        {
            JsonData rows = NewArray();
            JsonData all = TableRows(table);
            for (int i = all.Count - 1; i >= 0 && rows.Count < limit; i--)
            {
                if (owner == null || Str(all[i]["owner_inDate"], "S") == owner)
                {
                    rows.Add(Copy(all[i]));
                }
            }
            return rows;
        }

        private static BackendReturnObject WithRow(string table, string inDate, bool own, Func<JsonData, int, BackendReturnObject> call)
            => AsUser(account =>
            {
                JsonData rows = TableRows(table);
                int at = string.IsNullOrEmpty(inDate) ? -1 : IndexOf(rows, inDate, "inDate");
                if (at < 0)
                {
                    return Fail("404", "NotFoundException: no row with this inDate in " + table);
                }
                if (own && Str(rows[at]["owner_inDate"], "S") != Str(account, "inDate"))
                {
                    return Fail("403", "ForbiddenException: the row belongs to another gamer");
                }
                return call(rows, at);
            });

        private static JsonData List(JsonData item)
        {
            JsonData list = NewArray();
            list.Add(item);
            return list;
        }
    }

    public partial class BackendChart
    {
        /// <summary>
        /// Every chart: {"rows":[{"chartName":{"S"}, "selectedChartFile":{"M":{"uuid":{"S"}}},
        /// "chartContents": what GetChartContents answers for it}]}, each saved as by SaveChart.
        /// </summary>
        public BackendReturnObject GetChartAndSave()
        {
            BackendReturnObject bro = Charts();
            SaveChart(bro);
            return bro;
        }

        /// <summary>Answers as GetChartAndSave without saving: PlayerPrefs belong to the main thread, where the caller saves with SaveChart.</summary>
        public void GetChartAndSave(Action<BackendReturnObject> callback) => callback?.Invoke(Charts());

        /// <summary>Saves each chart of a GetChartAndSave answer to PlayerPrefs under its name; nothing for another answer.</summary>
        public void SaveChart(BackendReturnObject bro)
        {
            JsonData json = bro != null && bro.IsSuccess() ? bro.GetReturnValuetoJSON() : null;
            if (json == null || !json.ContainsKey("rows"))
            {
                return;
            }
            foreach (JsonData row in json["rows"])
            {
                if (row.ContainsKey("chartContents"))
                {
                    UnityEngine.PlayerPrefs.SetString(Str(row["chartName"], "S"), ToText(row["chartContents"]));
                }
            }
            UnityEngine.PlayerPrefs.Save();
        }

        private BackendReturnObject Charts() => Run(() =>
        {
            JsonData rows = GetChartList().GetReturnValuetoJSON()["rows"];
            foreach (JsonData row in rows)
            {
                row["chartContents"] = GetChartContents(Str(row["selectedChartFile"]["M"]["uuid"], "S")).GetReturnValuetoJSON();
            }
            return Ok("200", Obj("rows", rows));
        });
    }
}
