/*
 * Holds one user record as public fields: account and contact details, school, college, major and
 * class ids, role, and login and update times, with no behaviour of its own.
 */
using UnityEngine;
[SerializeField]
public class Test1
{
	public int userId;
	public string userName;
	public string realName;
	public string nickName;
	public string userPwd;
	public string userSex;
	public string telNum;
	public string email;
	public string address;
	public string pic;
	public string studentId;
	public int schoolId;
	public int collegeId;
	public int majorId;
	public int classId;
	public int roleId;
	public string roleCode;
	/// <summary>
	/// These times are kept as plain strings, so no date parsing or format check happens here.
	/// </summary>
	public string createTime;
	public string loginIp;
	public string loginTime;
	public string lastUpdateTime;
	public int updateUid;
	public string classIds;
	public string classes;
	public string status;
	public bool superAdmin;
};
