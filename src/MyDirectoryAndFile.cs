/*
 * Static helpers over System.IO: one lists the names of a directory's immediate subdirectories,
 * without recursing, and the other creates a subdirectory under a given path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
public class MyDirectoryAndFile {
	public static List<string> GetAllDirectorys(string dir) {
		DirectoryInfo with_dir = new DirectoryInfo (dir);
		List<string> dic_names = new List<string>();
		foreach (DirectoryInfo sub_dir in with_dir.GetDirectories()) {
			dic_names.Add(sub_dir.Name);
		}
		return dic_names;
	}

	public static void CreateDirUnder(string dir, string sub_dir) {
		DirectoryInfo with_dir = new DirectoryInfo (dir);
		with_dir.CreateSubdirectory(sub_dir);
	}

	public MyDirectoryAndFile() {}
}
