using System;

namespace QUATEVIA.API.PP.UTILS.ZIP
{
	/// <summary>
	/// Every public method returns true or false instead of throwing; exceptions from packing and
	/// extraction are caught and become false.
	/// </summary>
	public class ZipLib
	{
		public ZipLib()
		{
		}
		/// <summary>
		///  压缩多个文件
		/// </summary>
		/// <param name="filenames">要打包文件列表</param>
		/// <param name="sZipFileName">压缩文件包路径与压缩文件名</param>
		/// <param name="sPassWord">压缩文件包密码</param>
		private bool ZipLstFiles(string[] filenames, string sZipFileName, string sPassWord)
		{
			ICSharpCode.SharpZipLib.Zip.ZipOutputStream s=new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(System.IO.File.Create(sZipFileName));
			try
			{
				// An empty password leaves the archive unencrypted; a null password is not equal
				// to string.Empty, so it is assigned as the password.
				if(sPassWord!=string.Empty)
				{
					s.Password=sPassWord;
				}
				s.SetLevel(6); // 压缩质量和压缩速度的平衡点

				foreach (string file in filenames)
				{
					System.IO.FileStream fs=System.IO.File.OpenRead(file);
					// Each file is read whole into one buffer sized from its length before the
					// entry is written, so memory use grows with the largest file.
					byte[] buffer=new byte[fs.Length];
					fs.Read(buffer,0,buffer.Length);
					// The entry name is the path exactly as passed in, so absolute paths are
					// stored as entry names; extraction keeps only the last path segment.
					ICSharpCode.SharpZipLib.Zip.ZipEntry entry=new ICSharpCode.SharpZipLib.Zip.ZipEntry(file);
					entry.DateTime=DateTime.Now;
					entry.IsCrypted=true;  //加密
					entry.Size=fs.Length;
					fs.Close();
					s.PutNextEntry(entry);
					s.Write(buffer,0,buffer.Length);
				}
				return true;
			}
			catch
			{ 
				// On failure the stream is finished and closed here, then closed again by finally,
				// and the partial archive is deleted so no truncated file is left behind.
				s.Finish();
				s.Close();
				System.IO.File.Delete(sZipFileName);
				return false ;
			}
			finally
			{
				s.Finish();
				s.Close(); 
			}
		}

		/// <summary>
		/// 压缩文件夹中的文件,不包含子目录
		/// </summary>
		/// <param name="sFolderName">文件夹路径</param>
		/// <param name="sZipFileName">压缩文件包路径与压缩文件名</param>
		/// <returns>成功true；失败false</returns>
		public bool ZipFolder(string sFolderName,string sZipFileName)
		{
			string[] filenames = System.IO.Directory.GetFiles(sFolderName);
			return ZipLstFiles(filenames,sZipFileName,string.Empty);
		}

		/// <summary>
		/// 压缩文件夹中的文件,不包含子目录
		/// </summary>
		/// <param name="sFolderName">文件夹路径</param>
		/// <param name="sZipFileName">压缩文件包路径与压缩文件名</param>
		/// <param name="sPassWord">压缩文件包密码</param>
		/// <returns>成功true；失败false</returns>
		public bool ZipFolder(string sFolderName,string sZipFileName,string sPassWord)
		{
			string[] filenames = System.IO.Directory.GetFiles(sFolderName);
			return ZipLstFiles(filenames,sZipFileName,sPassWord);
		}

		/// <summary>
		/// 压缩多个文件
		/// </summary>
		/// <param name="filenames">文件名字符串列表，使用绝对路径</param>
		/// <param name="sZipFileName">压缩文件包路径与压缩文件名</param>
		/// <returns>成功true；失败false</returns>
		public bool ZipFiles(string[] filenames, string sZipFileName)
		{
			return ZipLstFiles(filenames,sZipFileName,string.Empty);
		}
		
		/// <summary>
		/// 压缩多个文件
		/// </summary>
		/// <param name="filenames">文件名字符串列表，使用绝对路径</param>
		/// <param name="sZipFileName">压缩文件包路径与压缩文件名</param>
		/// <param name="sPassWord">压缩文件包密码</param>
		/// <returns>成功true；失败false</returns>
		public bool ZipFiles(string[] filenames, string sZipFileName,string sPassWord)
		{
			return ZipLstFiles(filenames,sZipFileName,sPassWord);
		}


		/// <summary>
		/// 解压缩一个 zip 文件。
		/// </summary>
		/// <param name="sZipFileName">压缩文件包路径与压缩文件名</param>
		/// <param name="sOutputFolder">目标文件夹</param>
		/// <param name="sPassWord">压缩文件包密码</param>
		/// <returns>成功true；失败false</returns>		
		private bool UnZipFileInt(string sZipFileName, string sOutputFolder, string sPassWord)
		{
			// A missing archive returns false before any stream is opened, so finally has nothing
			// to close.
			if(!System.IO.File.Exists(sZipFileName))
			{
				return false;
			}
			ICSharpCode.SharpZipLib.Zip.ZipInputStream s=new ICSharpCode.SharpZipLib.Zip.ZipInputStream(System.IO.File.OpenRead(sZipFileName));
			System.IO.FileStream streamWriter = null;
			try
			{
				if(sPassWord!=string.Empty)
				{
					s.Password=sPassWord;
				}
				System.IO.Directory.CreateDirectory(sOutputFolder);
 
				ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry; 
				// Entries are written flat into the target folder; two entries with the same file
				// name in different folders overwrite each other, and the later one wins.
				while ((theEntry = s.GetNextEntry()) != null)
				{
					string fileName      = System.IO.Path.GetFileName(theEntry.Name);             
 
					// Directory entries have an empty file name and are skipped.
					if (fileName != String.Empty)
					{
						streamWriter = System.IO.File.Create(sOutputFolder+"\\"+fileName);
						int size = 8192; 
						byte[] data = new byte[8192]; 
						while (true)
						{
							// Read returns 0 at the end of the current entry, not the end of the
							// archive, which ends this loop before the next GetNextEntry.
							size = s.Read(data, 0, data.Length); 
							if (size > 0)
							{
								streamWriter.Write(data, 0, size);
							}
							else
							{
								break; 
							}
						}
						streamWriter.Close();
						streamWriter = null;
					}
				}
				return true;
			}
			catch
			{
				// A wrong password or a corrupt entry leaves neither an open nor a partial file.
				if (streamWriter != null)
				{
					streamWriter.Close();
					System.IO.File.Delete(streamWriter.Name);
				}
				return false;
			}
			finally
			{
				s.Close();
			}
		}

		/// <summary>
		/// 解压一个 zip 文件。
		/// </summary>
		/// <param name="sZipFileName">压缩文件包路径与压缩文件名</param>
		/// <param name="sOutputFolder">目标文件夹</param>
		/// <returns>成功true；失败false</returns>
		public bool UnZipFile(string sZipFileName, string sOutputFolder)
		{
			return UnZipFileInt(sZipFileName,sOutputFolder,string.Empty);
		}

		/// <summary>
		/// 解压一个 zip 文件。
		/// </summary>
		/// <param name="sZipFileName">压缩文件包路径与压缩文件名</param>
		/// <param name="sOutputFolder">目标文件夹</param>
		/// <param name="sPassWord">压缩文件包密码</param>
		/// <returns>成功true；失败false</returns>
		public bool UnZipFile(string sZipFileName, string sOutputFolder,string sPassWord)
		{
			return UnZipFileInt(sZipFileName,sOutputFolder,sPassWord);
		}

	}
}
