/*
 * Static file-system helpers built on System.IO. DeleteFolder empties a directory recursively,
 * clearing the read-only flag on files before deleting them, and leaves the directory itself in
 * place. CopyDirectory copies a whole directory tree into a destination, making folders as it
 * goes.
 */
using System;
using System.IO;

/// <summary>
/// 基础功能
/// </summary>
public class Function
{
    /// <summary>
    /// 删除文件夹所有内容
    /// </summary>
    /// <param name="dir"></param>
    public static void DeleteFolder(string dir)
    {
        // Only the contents are deleted and dir itself stays; if dir does not exist,
        // GetFileSystemEntries throws.
        foreach (string d in Directory.GetFileSystemEntries(dir))
        {
            //判断文件是否存在
            if (File.Exists(d))
            {
                //由于目录中文件属性有只读属性，所以设置属性为普通，不然删除不掉
                FileInfo fi = new FileInfo(d);
                // The attribute flags are searched as text for ReadOnly and then reset to Normal,
                // because a read-only file cannot be deleted.
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    fi.Attributes = FileAttributes.Normal;
                File.Delete(d);//直接删除其中的文件  
            }
            else
            {
                //// 如果是一个文件夹
                DirectoryInfo d1 = new DirectoryInfo(d);
                // A subfolder that still has entries is emptied first, because Directory.Delete
                // without the recursive flag fails on a folder that is not empty.
                if (d1.GetFileSystemInfos().Length != 0)
                {
                    //如果文件夹里面有文件或子文件夹，递归删除文件夹 
                    DeleteFolder(d1.FullName);////递归删除子文件夹
                }
                Directory.Delete(d);
            }
        }
    }
    /// <summary>
    /// 复制一份文件夹
    /// </summary>
    /// <param name="sourcePath"></param>
    /// <param name="destinationPath"></param>
    public static void CopyDirectory(string sourcePath, string destinationPath)
    {
        DirectoryInfo info = new DirectoryInfo(sourcePath);
        // CreateDirectory does nothing if the folder already exists, so copying into an existing
        // destination works.
        Directory.CreateDirectory(destinationPath);
        foreach (FileSystemInfo fsi in info.GetFileSystemInfos())
        {
            String destName = Path.Combine(destinationPath, fsi.Name);

            // File.Copy without the overwrite flag throws if the destination file exists, which
            // stops the copy part-way.
            if (fsi is System.IO.FileInfo)          //如果是文件，复制文件
                File.Copy(fsi.FullName, destName);
            else                                    //如果是文件夹，新建文件夹，递归
            {
                Directory.CreateDirectory(destName);
                // The recursion handles nested folders; the CreateDirectory just above happens
                // again at the start of the recursive call.
                CopyDirectory(fsi.FullName, destName);
            }
        }
    }
}
