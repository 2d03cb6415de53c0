/*
 * Wraps Windows shell and common-dialog calls through P/Invoke. SelectFileLog shows the folder
 * browser and returns the chosen path. OpenFileLog shows open and save dialogs; it loads a picked
 * image into the RawImage on the object named "image" and writes text to a chosen save path.
 * Because the imports come from shell32.dll and Comdlg32.dll, these calls work only on Windows.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sequential layout with auto charset makes the marshaller pass these fields, in this order, as
/// the structure SHBrowseForFolder reads. The zero pointers leave the owner window, root and
/// callback unset.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class SelectFile
{
    public IntPtr hwndOwner = IntPtr.Zero;

    public IntPtr pidlRoot = IntPtr.Zero;

    public string pszDisplayName;

    public string lpszTitle;

    public uint ulFlags;

    public IntPtr lpfn = IntPtr.Zero;

    public IntPtr lParam = IntPtr.Zero;

    public int iImage;
}

public class SelectFileLog
{
    [DllImport(dllName: "shell32.dll", EntryPoint = "SHBrowseForFolder", CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
    public static extern IntPtr SHBrowseForFolder([In][Out] SelectFile ofn);

    [DllImport(dllName: "shell32.dll", EntryPoint = "SHGetPathFromIDList", CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
    public static extern bool SHGetPathFromIDList([In] IntPtr pidl, [In][Out] char[] fileName);


    public static string GetSelectFileName()
    {
        SelectFile ofn = new SelectFile();

        // 1.选择的文件的名字
        ofn.pszDisplayName = new string(new char[2000]);


        ofn.lpszTitle = "选择文件夹";

        // Blocks until the dialog closes and returns a pointer to the chosen item's ID list, which
        // SHGetPathFromIDList then turns into a path.
        IntPtr pidlPtr = SHBrowseForFolder(ofn);

        //开辟空间
        char[] charArr = new char[2000];
        for (int i = 0; i < charArr.Length; i++)
        {
            charArr[i] = '\0';
        }

        SHGetPathFromIDList(pidlPtr, charArr);
        // The shell allocates the item ID list; it is freed once the path is read.
        Marshal.FreeCoTaskMem(pidlPtr);
        string fullPath = new string(charArr);
        // The buffer holds the path followed by NULs, so cutting at the first NUL leaves just the
        // path. If nothing was written, the result is an empty string.
        fullPath = fullPath.Substring(0, fullPath.IndexOf('\0'));
        return fullPath;
    }
}


public class OpenFileLog
{
    [DllImport(dllName: "Comdlg32.dll", EntryPoint = "GetOpenFileName", CharSet = CharSet.Auto, SetLastError = true,
            ThrowOnUnmappableChar = true)]
    public static extern bool GetOpenFileName([In][Out] OpenFileName ofn);

    [DllImport(dllName: "Comdlg32.dll", EntryPoint = "GetSaveFileName", CharSet = CharSet.Auto, SetLastError = true,
        ThrowOnUnmappableChar = true)]
    public static extern bool GetSaveFileName([In][Out] OpenFileName ofn);

    /// <summary>
    /// Thin public wrappers over the two imported dialog calls; each returns the dialog's success
    /// result.
    /// </summary>
    public static bool openFileName([In][Out] OpenFileName ofn)
    {
        return GetOpenFileName(ofn);
    }

    public static bool SaveFileName([In][Out] OpenFileName ofn)
    {
        return GetSaveFileName(ofn);
    }

    public static void OpenFileName_()
    {
        OpenFileName openFile = new OpenFileName();
        openFile.structSize = Marshal.SizeOf(openFile);
        // Filter entries are NUL-separated pairs of label and pattern. The pattern half,
        // *.jpg;*.png, limits the list to those extensions.
        openFile.filter = "图片文件(*.jpg*.png)\0*.jpg;*.png";

        // 1.选择的文件的名字
        openFile.file = new string(new char[256]);
        // The 256-character NUL buffer receives the chosen full path and maxFile gives the dialog
        // its length. fileTitle likewise receives the bare name in 64 characters.
        openFile.maxFile = openFile.file.Length;

        openFile.fileTitle = new string(new char[64]);
        openFile.maxFileTitle = openFile.fileTitle.Length;

        string path = Application.streamingAssetsPath;
        // Unity paths use '/', so they are turned into backslashes before going to the dialog as
        // its starting folder.
        path = path.Replace('/', '\\');
        openFile.initialDir = path; //默认路径

        openFile.title = "打开文件夹";

        openFile.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        if (GetOpenFileName(openFile))
        {
            //读取图片  C#  IO  读取所有
            FileStream filestream = new FileStream(openFile.file, FileMode.Open, FileAccess.Read);
            filestream.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[filestream.Length];
            filestream.Read(bytes, 0, (int)filestream.Length);
            //关闭流
            filestream.Close();
            //释放流占用的资源
            filestream.Dispose();
            filestream = null;

            //创建图片 宽高可以随便填 等会图片会自动填充替换的
            Texture2D texture = new Texture2D(100, 100);
            // Decoding the bytes gives the texture the picture's own size, which SetNativeSize
            // then applies to the RawImage.
            texture.LoadImage(bytes); //填充图片

            //找到要显示图片的UI 组件
            GameObject imageObject = GameObject.Find("image");
            // A missing object and a missing RawImage both end here with an error log, and the
            // loaded texture goes unused.
            RawImage image = imageObject != null ? imageObject.GetComponent<RawImage>() : null;
            if (image == null)
            {
                Debug.LogError("查找RawImages失败");
                return;
            }
            image.gameObject.SetActive(true);

            //显示图片   替换图片
            image.texture = texture;
            //设置原生大小
            image.SetNativeSize();
        }
    }

    public static void SaveFileName()
    {
        OpenFileName openFile = new OpenFileName();
        openFile.structSize = Marshal.SizeOf(openFile);
        openFile.filter = "txt文件(*.txt)\0*.txt";

        // 1.选择的文件的名字
        openFile.file = new string(new char[256]);

        openFile.maxFile = openFile.file.Length;
        openFile.fileTitle = new string(new char[64]);
        openFile.maxFileTitle = openFile.fileTitle.Length;

        string path = Application.streamingAssetsPath;
        path = path.Replace('/', '\\');

        openFile.initialDir = path; //默认路径

        openFile.title = "保存本地文件";

        openFile.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        if (GetSaveFileName(openFile))
        {
            // CreateText creates the chosen file or overwrites an existing one before the fixed
            // text is written.
            StreamWriter sr = new FileInfo(openFile.file).CreateText();
            sr.Write("test");//写你想写的内容，这里面的内容随便给的，你也可以动态的传参
            sr.Dispose();
            sr.Close();
        }
    }




}
