using System;
using System.IO;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;

namespace DesignSkinEditor.Models
{
    /// <summary>
    /// Esta fabrica se utiliza para crear los instancias de las
    /// clases que implementan las compresión y la descompresión.
    /// </summary>
    public sealed class CompressionFactory
    {
        /// <summary>
        /// Obtiene una instancia de la clase que realiza la compresión o
        /// descompresión de los archivos.
        /// </summary>
        /// <returns>Interfaz IFileCompression</returns>
        public static IFileCompression GetFileCompression()
        {
            // Each call returns a new instance, so file lists, roots and LastException are never
            // shared between callers.
            return new FileCompression();
        }
        /// <summary>
        /// Nested class, implementa la compresión
        /// </summary>
        private class FileCompression : IFileCompression, ICompression
        {
            private Exception m_MyLastException;
            private ArrayList m_arrFilePath = new ArrayList();
            private string m_strCompressFile = string.Empty;
            private string m_strRootDirectory = string.Empty;

            #region "Constructores"
            /// <summary>
            /// Constructor por defecto de la calse
            /// </summary>
            public FileCompression()
            {
            }
            /// <summary>
            /// Constructor de la calse
            /// </summary>
            /// <param name="CompressFilePath">Dirección del archivo comprimido</param>
            public FileCompression(string CompressFilePath)
            {
                // An empty argument leaves the field at string.Empty, which Compress and Extract
                // treat as "no archive set".
                if (CompressFilePath != string.Empty)
                    m_strCompressFile = CompressFilePath;
            }
            /// <summary>
            /// Constructor de la clase, asigna tanto la direción de 
            /// los archivos a comprimir como la del archívo comprimido
            /// </summary>
            /// <param name="CompressFilePath">Dirección del archivo comprimido</param>
            /// <param name="FilePath">Dirección del archivo a comprimir</param>
            public FileCompression(string CompressFilePath, string FilePath)
            {
                m_arrFilePath.Add(FilePath);
                m_strCompressFile = CompressFilePath;
            }
            /// <summary>
            /// Constructor de la clase, asigna tanto la direción de 
            /// los archivos a comprimir como la del archívo comprimido
            /// </summary>
            /// <param name="ZipPath">Dirección del archivo comprimido</param>
            /// <param name="FilePath">Arreglo con las direcciónes de los archivos a comprimir</param>
            public FileCompression(string ZipPath, string[] FilePath)
            {
                m_strCompressFile = ZipPath;
                foreach (string strPath in FilePath)
                    m_arrFilePath.Add(strPath);
            }
            #endregion
            #region "Propiedades"
            /// <summary>
            /// Propiedad de lectura y escritura que obtiene la 
            /// dirección del archivo comprimido
            /// </summary>
            public string CompressFilePath
            {
                get { return m_strCompressFile; }
                set { m_strCompressFile = value; }
            }
            /// <summary>
            /// Propiedad de lectura y escritura que obtiene o establece
            /// el directorio raiz de la descompresion
            /// </summary>
            public string RootDirectory
            {
                get { return m_strRootDirectory; }
                set { m_strRootDirectory = value; }
            }
            #endregion
            #region "Métodos Públicos"
            /// <summary>
            /// Método que agrega una dirección a la colección de 
            /// archivos que se van a comprimir.
            /// </summary>
            /// <param name="FilePath">Dirección del archivo</param>
            public void AddFile(string FilePath)
            {
                m_arrFilePath.Add(FilePath);
            }
            /// <summary>
            /// Procedimiento para comprimir un directorio completo
            /// </summary>
            /// <param name="Path">Ruta del directorio</param>
            public bool CompressDirectory(string Path)
            {
                // Cleared so that paths from an earlier call do not end up in this archive.
                m_arrFilePath.Clear();
                DirectoryInfo dirComprimir = new DirectoryInfo(Path);
                if (!dirComprimir.Exists)
                {
                    m_MyLastException = new Exception("Cannot found the directory");
                    return false;
                }
                // The root is the parent folder, so entry names start with the folder's own name.
                // For C:\Skins\Blue\a.css with root "C:\Skins\", the entry is "Blue\a.css".
                m_strRootDirectory = dirComprimir.Parent.FullName + System.IO.Path.DirectorySeparatorChar;
                AddDirectoryToCompress(dirComprimir.FullName);
                return Compress();
            }
            /// <summary>
            /// Método que agrega al arreglo de rutas del directorio 
            /// especificado y a todos sus subdirectorios. No utilizar
            /// este método, solamente se utiliza para la función 
            /// CompressDirectory.
            /// </summary>
            /// <param name="Path">Ruta del directorio</param>
            private void AddDirectoryToCompress(string Path)
            {
                // Folders are listed too, but GetNewZipEntry yields no entry for them while a root
                // is set. Only files are stored, and empty folders are not kept.
                m_arrFilePath.Add(Path);
                //Obtiene todos los archivos dentro del directorio específicado
                string[] fileNames = Directory.GetFiles(Path);
                foreach (string files in fileNames)
                    m_arrFilePath.Add(files);
                //Obtiene todos los subdirectorios
                string[] SubDir = Directory.GetDirectories(Path);
                foreach (string SubDirPath in SubDir)
                    AddDirectoryToCompress(SubDirPath);
            }
            /// <summary>
            /// Método para obtener la estructura de los archivos al comprimir,
            /// solamente se obtiene el segundo directorio.
            /// </summary>
            /// <param name="Path">Ruta del archivo a comprimir</param>
            /// <returns>Nuevo objeto ZipEntry</returns>
            private ZipEntry GetNewZipEntry(string Path)
            {
                if (m_strRootDirectory != string.Empty)
                {
                    // Removes the root to get the name relative to it. A path equal to the root
                    // leaves nothing, and no entry is made.
                    string strTempName = Path.Replace(m_strRootDirectory, string.Empty);
                    if (strTempName == string.Empty)
                        return null;
                    // Leading backslashes are stripped one at a time. A name made only of
                    // backslashes ends as empty and yields no entry.
                    while (strTempName.Substring(0, 1) == "\\")
                    {
                        strTempName = strTempName.Substring(1, strTempName.Length - 1);
                        if (strTempName == string.Empty)
                            return null;
                    }
                    if (strTempName == string.Empty)
                        return null;
                    if (strTempName.Replace("\\", string.Empty).Trim() == string.Empty)
                        return null;
                    ZipEntry newZipEntry = new ZipEntry(strTempName);
                    if (IsDiretory(Path))
                        return null;
                    return newZipEntry;
                }
                else
                {
                    // With no root, only the bare file or folder name is used, so any folder
                    // structure is flattened.
                    if (IsDiretory(Path))
                    {
                        DirectoryInfo dirInformation = new DirectoryInfo(Path);
                        ZipEntry newZipEntry = new ZipEntry(dirInformation.Name);
                        return newZipEntry;
                    }
                    else
                    {
                        FileInfo fileInformation = new FileInfo(Path);
                        ZipEntry newZipEntry = new ZipEntry(fileInformation.Name);
                        //Agrega el tiempo y la fecha son necesarios para la descompresión
                        newZipEntry.DateTime = fileInformation.LastWriteTime;
                        //Agrega hay que agregar el tamaño del archivo para marcar el fin
                        //del archivo en la descompresión. Esto fue lo que resultó más difícil
                        //de encontrar.
                        newZipEntry.Size = fileInformation.Length;
                        return newZipEntry;
                    }
                }
            }
            /// <summary>
            /// Modifies the default root compress directory.
            /// </summary>
            /// <param name="RootDirectory">The root directory.</param>
            public bool Extract(string RootDirectory)
            {
                // Entry names are appended directly to this value, so it needs a trailing
                // separator. "C:\Out\" + "Blue\a.css" gives "C:\Out\Blue\a.css".
                m_strRootDirectory = RootDirectory;
                return Extract();
            }
            /// <summary>
            /// Determina si la ruta corresponde a un directorio existente
            /// </summary>
            /// <returns>True = Es un directorio, False = No es un directorio</returns>
            private bool IsDiretory(string Path)
            { 
                // A path that exists as a file never counts as a directory.
                return (!File.Exists(Path) && Directory.Exists(Path));
            }
            /// <summary>
            /// Compress all the files
            /// </summary>
            public bool Compress()
            {
                // Returns false without setting LastException when there is nothing to pack or no
                // archive path.
                if (m_arrFilePath.Count < 1 || m_strCompressFile == string.Empty)
                    return false;
                //Borra el archivo zip si este existe
                if (File.Exists(m_strCompressFile))
                    File.Delete(m_strCompressFile);

                //Crea el stream para comprimir el archivo
                ZipOutputStream ZipFileCompress = new ZipOutputStream(File.Create(m_strCompressFile));
                foreach (string FilePath in m_arrFilePath)
                {
                    ZipEntry ze = this.GetNewZipEntry(FilePath);
                    if (ze != null)
                    {
                        // The entry header must be written before its data. The data that follows
                        // belongs to this entry until the next PutNextEntry.
                        ZipFileCompress.PutNextEntry(ze);
                        if (File.Exists(FilePath))
                        {
                            //Obtiene el archivo para comprimir con FileStream 
                            FileStream fsFileCompress = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                            // The whole file is read into one buffer and written as the entry's
                            // data in a single call.
                            int length = (int)fsFileCompress.Length;
                            byte[] buffer = new byte[length];
                            fsFileCompress.Read(buffer, 0, length);
                            fsFileCompress.Close();
                            //Escribe los datos en el flujo del archivo comprimido
                            ZipFileCompress.Write(buffer, 0, length);
                        }
                    }
                }
                //Finaliza la escritura de el archivo zip y cierra el stream
                ZipFileCompress.Finish();
                // Finish is called before Close, so the archive's closing records are written out.
                ZipFileCompress.Close();
                return true;
            }
            /// <summary>
            /// Procedimiento para descomprimir los archivos contenidos en un archivo zip
            /// </summary>
            /// <returns>True = Se ha descomprimido, False = Ha habido un error, revisar error en MyLastException</returns>
            public bool Extract()
            {
                //Algunos errores que se deben validar para no crear excepciones
                if (m_strCompressFile == string.Empty)
                {
                    m_MyLastException = new Exception("The path of zip file was not defined");
                    return false;
                }
                else if (!File.Exists(m_strCompressFile))
                {
                    m_MyLastException = new Exception(string.Format("The file '{0}' cannot be found", m_strCompressFile));
                    return false;
                }
                FileStream fsEscritura = null;
                //Obtiene el archivo zip y lo descomprime
                FileStream fsFileExtract = new FileStream(m_strCompressFile, FileMode.Open, FileAccess.Read);
                ZipInputStream zipInputStream = new ZipInputStream(fsFileExtract);
                // The first entry is read before the loop. The loop advances only at its end,
                // after the current entry is written.
                ZipEntry zipEntryExt = zipInputStream.GetNextEntry();
                //Crea el directorio por defecto
                if (this.m_strRootDirectory != string.Empty)
                    Directory.CreateDirectory(this.m_strRootDirectory);
                while (zipEntryExt != null)
                {
                    // Each entry's full target path is checked against the root before anything is
                    // written for it. An entry that resolves outside, such as one starting with
                    // "..\", stops extraction with false. Files already written stay on disk.
                    if (!IsInsideRootDirectory(m_strRootDirectory + zipEntryExt.Name))
                    {
                        m_MyLastException = new Exception(string.Format("The entry '{0}' is outside of the extraction folder", zipEntryExt.Name));
                        zipInputStream.Close();
                        fsFileExtract.Close();
                        return false;
                    }
                    if (zipEntryExt.IsDirectory)
                    {
                        //Este es un directorio, compruebo que exista, sino lo creo
                        Directory.CreateDirectory(m_strRootDirectory + zipEntryExt.Name);
                    }
                    else
                    {
                        // Parent folders are created here because archives, including those made
                        // by Compress, can hold files with no folder entries.
                        if (m_strRootDirectory + Path.GetDirectoryName(zipEntryExt.Name) != string.Empty && !Directory.Exists(m_strRootDirectory + Path.GetDirectoryName(zipEntryExt.Name)))
                            Directory.CreateDirectory(m_strRootDirectory + Path.GetDirectoryName(zipEntryExt.Name));
                        fsEscritura = new FileStream(m_strRootDirectory + zipEntryExt.Name, FileMode.Create, FileAccess.Write);
                        // Copies in 4096-byte blocks until Read returns 0, which marks the end of
                        // the current entry's data.
                        int size = 0;
                        //Buffer para la lectura del archivo
                        byte[] buffer = new byte[4096];
                        //Lee el bloque de este archivo
                        size = zipInputStream.Read(buffer, 0, 4096);
                        //Escribe y lee el bloque la cantidad de bloques de 4096 y lo agrega en el disco duro
                        while (size > 0)
                        {
                            fsEscritura.Write(buffer, 0, size);
                            size = zipInputStream.Read(buffer, 0, 4096);
                        }
                        fsEscritura.Close();
                    }
                    // A failure to read the next entry stops extraction with false, and the error is
                    // kept in LastException. Files already written stay on disk.
                    try
                    {
                        //Continúa con los flujos del archivo
                        zipEntryExt = zipInputStream.GetNextEntry();
                    }
                    catch (Exception ex)
                    {
                        this.m_MyLastException = ex;
                        zipInputStream.Close();
                        fsFileExtract.Close();
                        return false;
                    }
                }
                if (zipInputStream != null)
                    zipInputStream.Close();
                if (fsFileExtract != null)
                    fsFileExtract.Close();
                return true;
            }

            #endregion

            /// <summary>
            /// Determina si la ruta queda dentro del directorio raiz de la descompresion
            /// </summary>
            private bool IsInsideRootDirectory(string TargetPath)
            {
                // An empty root means the current directory, with one trailing separator added, is
                // the boundary. Otherwise the full form of the root is used.
                string strRoot = m_strRootDirectory == string.Empty
                    ? Directory.GetCurrentDirectory().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar
                    : Path.GetFullPath(m_strRootDirectory);
                string strTarget = Path.GetFullPath(TargetPath);
                // The comparison ignores case, matching Windows path rules. With root "C:\Out\",
                // the target "C:\out\Blue\a.css" is accepted.
                return strTarget.StartsWith(strRoot, StringComparison.OrdinalIgnoreCase);
            }
           
            /// <summary>
            /// Propiedad para obtener una instancia de la excepción que producje el problema, 
            /// cuando los métodos para comprimir y descomprimir archivos devuelven false, se debe 
            /// de observar esta propiedad para ver el defecto producido por el método.
            /// </summary>
            /// <value>Objeto tipo Exception</value>
            public Exception LastException
            {
                // Set only by CompressDirectory and Extract when they fail. Compress never sets
                // it.
                get { return m_MyLastException; }
            }
        }
    }
}
