using System;
using System.IO;
using LitJson;
using UnityEngine;

/*  Json Manager
 *  게임 데이터 테이블(*DataJson)을 들고 있는 오브젝트입니다. 타이틀 씬에서 만들어져 씬이 바뀌어도 유지되고,
 *  클라우드 불러오기 후에는 이 오브젝트를 지워 다음 시작 때 저장 파일에서 다시 읽습니다.
 *  테이블은 persistentDataPath 아래에 JSON으로 저장됩니다.
 */
public class JsonManager : MonoBehaviour
{
    public static JsonManager instance;

    // 데이터 테이블들을 들고 있는 오브젝트 (이 오브젝트 자신)
    public GameObject JsonData;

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

        JsonData = this.gameObject;
        DontDestroyOnLoad(this.gameObject);
    }

    public static string FilePath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    /// <summary>
    /// Reads a saved table; a first start builds it with create() and saves it.
    /// </summary>
    public static T Load<T>(string fileName, Func<T> create)
    {
        string path = FilePath(fileName);
        if (File.Exists(path))
        {
            return JsonMapper.ToObject<T>(File.ReadAllText(path));
        }

        T data = create();
        Save(fileName, data);
        return data;
    }

    public static void Save(string fileName, object data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath(fileName), JsonMapper.ToJson(data));
    }
}
