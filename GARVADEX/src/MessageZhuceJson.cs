/*
 * Registration record; [Serializable] lets Unity's serializer write each public field under its
 * own name.
 */
using UnityEngine;
using System;

//json注册类
[Serializable]
public class MessageZhuceJson
{
    //用户姓名
    [SerializeField]
    public string userName;
    //密码
    [SerializeField]
    public string userPwd;
    //用户编号
    [SerializeField]
    public string userCode;
    //身份编码
    [SerializeField]
    public string typeCode;
    //软件代号
    [SerializeField]
    public string softCode;
    [SerializeField]
    public string schoolName;
}
