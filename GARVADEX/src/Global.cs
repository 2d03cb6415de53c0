using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// C#静态类的特性，考虑可以把这个类中的变量参数写到这个类里面，然后其他类在需要用到的时候引用即可
/// 这样就不用在多个类间传递参数的繁琐步骤
/// </summary>
public static class Global
{
    public static int step;
    public static int score;
    public static string Class_Index;
    /// <summary>
    /// 课堂一的得分
    /// </summary>
    public static int class1FenShu;
    /// <summary>
    /// 课堂二的得分
    /// </summary>
    public static int class2FenShu;
    public static string userId;
    /// <summary>
    /// 课二的四个随机场景生成的随机数
    /// </summary>
    public static int Class2SuiJi;
    public static List<string> AudioName = new List<string>();
    /// <summary>
    /// Next file number for saved recordings in each lesson; increased after every save and not
    /// reset here.
    /// </summary>
    public static int class1YuYinName = 0;
    public static int class2YuYinName = 0;

    /// <summary>
    /// 标明专家模式。还是用户模式
    /// </summary>
    public static bool isZhuanJia = true;

}
