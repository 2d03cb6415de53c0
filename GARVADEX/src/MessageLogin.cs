/*
 * Groups the login details (name, password, public IP, host name, software code) in one object.
 */
using UnityEngine;

public class MessageLogin
{
    //用户名
    [SerializeField]
    public string uName;
    //密码
    [SerializeField]
    public string uPwd;
    //ip
    [SerializeField]
    public string pubIp;
    [SerializeField]
    public string hostName;
    //软件代号
    [SerializeField]
    public string softCode;
}
