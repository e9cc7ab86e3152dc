namespace GALDADEX.Service.ZDGX
{
    using System.IO;
    using System.ServiceModel;

    /// <summary>
    /// 自动更新服务接口
    /// </summary>
    [ServiceContract()]
    public interface IUpdateService
    {
        /// <summary>
        /// 测试WCF服务连接
        /// </summary>
        [OperationContract()]
        void DoWork();

        /// <summary>
        /// 获取数据文件的版本
        /// </summary>
        [OperationContract()]
        int GetVerision();

        /// <summary>
        /// 获取文件信息列表
        /// </summary>
        [OperationContract()]
        string[] GetFileList(int li_Version);

        /// <summary>
        /// 获得单个文件的内容流
        /// </summary>
        [OperationContract()]
        Stream GetFileStream(string ls_FileName);

        /// <summary>
        /// 获取被分割压缩后子文件的流
        /// </summary>
        [OperationContract()]
        Stream GetSubFileStream(string ls_FileName);

        /// <summary>
        /// 获取经gzip压缩后的文件内容
        /// </summary>
        [OperationContract()]
        Stream GetFileStreamGZip(string vs_FileName);

        /// <summary>
        /// 获取指定文件的内容长度
        /// </summary>
        [OperationContract()]
        int GetFileLength(string vs_FileName);

        /// <summary>
        /// 保存客户端传送过来的文件到服务端
        /// </summary>
        [OperationContract()]
        string UploadFile(Stream UploadFileStream);

        /// <summary>
        /// 指定客户端传送需要保存的文件名称
        /// </summary>
        [OperationContract()]
        void SetUploadFileName(string UploadFileName);

        /// <summary>
        /// 添加更新文件信息到UpdateList
        /// </summary>
        [OperationContract()]
        void AddUpdateList(string as_FileName, int li_Version);

        /// <summary>
        /// 删除服务器上指定的update文件
        /// </summary>
        [OperationContract()]
        string RemoveFile(string as_FileName);

        /// <summary>
        /// 获取文件被分割压缩后的子文件数量
        /// </summary>
        [OperationContract()]
        int GetFileSubTotleNum(string as_FileName);
    }
}
