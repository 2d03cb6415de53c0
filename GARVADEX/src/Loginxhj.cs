/*
 * Drives the login screen. Awake binds the Loginxhj_EC.Active event and wires both buttons: login
 * posts the typed name and password to the user-login endpoint, and the expert button loads Main
 * directly with Global.isZhuanJia set. SignRequest treats a reply containing "address" as success,
 * storing the returned userId in Global and loading Main in user mode; any other reply shows one
 * of two message objects. Static helpers convert strings to and from Base64 with a chosen
 * encoding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GARRODEX.EventMechanism;
using UnityEngine.Networking;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using LitJson;
using GARRODEX.Scene;

public class Loginxhj : MonoEvent
{
    public InputField inputs_name;
    public InputField inputs_password;
    [SerializeField] Button btn_login;
    [SerializeField] Button btn_zhuanjia;
    private string ip;
    public GameObject YongHuMingCuoWu;
    public GameObject QingShuRuYongHuMing;
    PromptPanelMsg promptMsg = new PromptPanelMsg();
    Test1 test1;

    /// <summary>
    /// Only Loginxhj_EC.Active is handled, and it expects message[0] to be a bool, which is passed
    /// to setActive.
    /// </summary>
    public override void Execute(object eventCode, params object[] message)
    {
        switch (eventCode)
        {
            case Loginxhj_EC ac:
                switch (ac)
                {
                    case Loginxhj_EC.Active:
                        setActive((bool)message[0]);
                        break;
                }
                break;
        }
    }

    void Awake()
    {
        Bind(Loginxhj_EC.Active);
        btn_login.onClick.AddListener(() =>
        {
            Login();          
        });
        // The expert entry skips the server entirely; the flag is set in the same click, right
        // after the load request.
        btn_zhuanjia.onClick.AddListener(()=> { LoadMain(); Global.isZhuanJia = true; });
        
    }
    public void LoadMain()
    {
        SceneMgr.Instance.AsyncLoadScene(new LoadSceneMsg("Main"));
    }

    /// <summary>
    /// Fills the ip field once, when the component starts, from a public address lookup.
    /// </summary>
    IEnumerator Start()
    {
        WWW w = new WWW("http://icanhazip.com/");
        yield return w;
        ip = w.text;
    }

    public void Login()
    {

        StartCoroutine(SignRequest());
    }

    public IEnumerator SignRequest()
    {
        WWWForm form = new WWWForm();
        form.AddField("uName", inputs_name.text);
        form.AddField("uPwd", inputs_password.text);
        // pubIp comes from GetIPClass's local IPv4 address, not from the ip field.
        form.AddField("pubIp", GetIPClass.GetIP(GetIPClass.ADDRESSFAM.IPv4));
        form.AddField("hostName", "www PC");
        form.AddField("softCode", MyClassIP.VR_NAME);

        Debug.Log(MyClassIP.UrlPathFun() + "userLogin.html");

        UnityWebRequest www = UnityWebRequest.Post(MyClassIP.UrlPathFun() + "userLogin.html", form);
        yield return www;
        Debug.Log(MyClassIP.UrlPathFun() + "userLogin.html");
        yield return www.SendWebRequest();

        Debug.Log("Error：" + www.error);
        Debug.Log(www.downloadHandler.text);
        // Network and HTTP errors are only logged, and no message object is shown.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("Error：" + www.error);
        }
        else if (www.downloadHandler.text.Contains("address"))
        {
            // A successful reply must be JSON with a userId field, which becomes Global.userId
            // before Main loads in user mode.
            JsonData info = JsonMapper.ToObject(www.downloadHandler.text);
            Global.userId = info["userId"].ToString();
            print(info["userId"].ToString());
            LoadMain();
            Global.isZhuanJia = false;
        }
        else if (inputs_name.text.Length ==0 || inputs_password.text.Length==0)
        {
            // The empty-field check runs only after the server answers, so an empty name or
            // password still sends a request first.
            QingShuRuYongHuMing.SetActive(true);
        }
        else
        {
            YongHuMingCuoWu.SetActive(true);
        }
        // Reached on every branch that completes normally.
        www.Dispose();
    }
    #region base64解密

    /// <summary>
    /// base64编码
    /// </summary>
    public static string Base64Encode(string source)
    {
        return Base64Encode(Encoding.UTF8, source);
    }

    /// <summary>
    /// base64编码
    /// </summary>
    /// <param name="encodeType">编码类型</param>
    public static string Base64Encode(Encoding encodeType, string source)
    {
        string encode = string.Empty;
        byte[] bytes = encodeType.GetBytes(source);
        try
        {
            // On any exception, the source text is returned unchanged.
            encode = Convert.ToBase64String(bytes);
        }
        catch
        {
            encode = source;
        }
        return encode;
    }

    /// <summary>
    /// base64解码
    /// </summary>
    public static string Base64Decode(string result)
    {
        return Base64Decode(Encoding.UTF8, result);
    }

    /// <summary>
    /// base64解码
    /// </summary>
    /// <param name="encodeType">解码类型</param>
    public static string Base64Decode(Encoding encodeType, string result)
    {
        string decode = string.Empty;
        // Only GetString sits inside the try: malformed Base64 makes FromBase64String throw to the
        // caller, while a failure in text decoding returns the input unchanged.
        byte[] bytes = Convert.FromBase64String(result);
        try
        {
            decode = encodeType.GetString(bytes);
        }
        catch
        {
            decode = result;
        }
        return decode;
    }
    #endregion
   
}
