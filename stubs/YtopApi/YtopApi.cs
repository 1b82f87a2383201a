// Stand-in for the Ytop10 coupon service that the game asks when the game server does not know a
// coupon code. It holds codes of its own (below); a code can be used once, and the used codes are
// kept in the data folder. The answer is the service's JSON: result, code and message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

public static class YtopApi
{
    // Code -> the last day of its period (UTC).
    static readonly Dictionary<string, DateTime> codes = new Dictionary<string, DateTime>
    {
        { "YTOP10WELCOME", DateTime.MaxValue },
        { "YTOP10SPRING", new DateTime(2024, 5, 31) },
    };

    static string UsedFile => Path.Combine(UnityEngine.Application.persistentDataPath, "ytop_used.txt");

    public static string getBonus(string couponCode)
    {
        var used = File.Exists(UsedFile) ? File.ReadAllLines(UsedFile).ToList() : new List<string>();
        if (!codes.TryGetValue(couponCode ?? "", out DateTime lastDay))
        {
            return Answer("failed", "U1", "존재하지 않는 쿠폰 번호입니다");
        }
        if (used.Contains(couponCode))
        {
            return Answer("failed", "U6", "이미 사용한 쿠폰입니다");
        }
        if (DateTime.UtcNow.Date > lastDay)
        {
            return Answer("failed", "U7", "사용 기간이 만료된 쿠폰입니다");
        }
        used.Add(couponCode);
        Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
        File.WriteAllLines(UsedFile, used);
        return Answer("success", "S0", "쿠폰이 사용되었습니다");
    }

    static string Answer(string result, string code, string message)
    {
        var json = new JsonData();
        json["result"] = result;
        json["code"] = code;
        json["message"] = message;
        return json.ToJson();
    }
}
