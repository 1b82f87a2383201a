using System;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;

/*  Json Manager
 *  게임 데이터 테이블(*DataJson)을 들고 있는 오브젝트입니다. 타이틀 씬에서 만들어져 씬이 바뀌어도 유지되고,
 *  클라우드 불러오기 후에는 이 오브젝트를 지워 다음 시작 때 저장 파일에서 다시 읽습니다.
 *  테이블은 persistentDataPath 아래에 JSON으로 저장됩니다: 파일 하나에 테이블 클래스가 선언한
 *  public 인스턴스 필드들을 필드 이름을 키로 하는 JSON 객체 하나로 담습니다 (Load, Save).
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

    // 테이블 클래스가 직접 선언한 public 인스턴스 필드 = 저장되는 데이터
    static FieldInfo[] Table_Fields(MonoBehaviour table)
    {
        return table.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
    }

    /// <summary>
    /// Reads a saved table into its fields; a field the file does not hold keeps its value. A first
    /// start (no file) fills the fields with create() and saves them.
    /// </summary>
    public static void Load(MonoBehaviour table, string fileName, Action create)
    {
        string path = FilePath(fileName);
        if (File.Exists(path))
        {
            JsonData json = JsonMapper.ToObject(File.ReadAllText(path));
            foreach (FieldInfo field in Table_Fields(table))
            {
                if (json.ContainsKey(field.Name))
                {
                    JsonData value = json[field.Name];
                    field.SetValue(table, value == null ? null : JsonMapper.ToObject(value.ToJson(), field.FieldType));
                }
            }
            return;
        }

        create();
        Save(table, fileName);
    }

    /// <summary>
    /// Writes the table's fields as one JSON object, keyed by field name.
    /// </summary>
    public static void Save(MonoBehaviour table, string fileName)
    {
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        foreach (FieldInfo field in Table_Fields(table))
        {
            writer.WritePropertyName(field.Name);
            JsonMapper.ToJson(field.GetValue(table), writer);
        }
        writer.WriteObjectEnd();

        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath(fileName), writer.ToString());
    }
}
