/*
 * Describes one aircraft database record: an aircraft type, an engine type, an enabled flag and
 * two file values, kept as an audited aggregate root that belongs to a tenant. The parameterless
 * constructor leaves every property at its default. The full constructor rejects a null or
 * overlong file value before it assigns the remaining properties.
 */
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapDrarevex.Basis
{
    /// <summary>
    /// 飞机数据库
    /// </summary>
    public class AircraftDatabase : AuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// Null marks a host-owned record; ABP reads this through IMultiTenant to filter queries by
        /// the current tenant.
        /// </summary>
        public virtual Guid? TenantId { get; set; }

        /// <summary>
        /// 机型
        /// </summary>
        public virtual AcType AcType { get; set; }

        /// <summary>
        /// 发动机类型
        /// </summary>
        public virtual EngineType EngineType { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public virtual bool IsEnabled { get; set; }

        /// <summary>
        /// Exe文件
        /// </summary>
        public virtual string ExecutableFile { get; set; }

        /// <summary>
        /// Zip文件
        /// </summary>
        public virtual string EncodeZipFile { get; set; }

        public AircraftDatabase()
        {
        }

        /// <summary>
        /// 飞机数据库
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="acType">机型</param>
        /// <param name="engineType">发动机类型</param>
        /// <param name="isEnabled">有效标记</param>
        /// <param name="executableFile">Exe文件</param>
        /// <param name="encodeZipFile">Zip文件</param>
        public AircraftDatabase(Guid id, AcType acType, EngineType engineType, bool isEnabled, string executableFile, string encodeZipFile)
        {
            // Check.Length throws when a string is longer than the maximum, so the executable file
            // allows at most 36 characters and the zip file at most 15. For example, a
            // 16-character zip value throws, and the type, engine and flag are never assigned.
            Id = id;
            Check.NotNull(executableFile, nameof(executableFile));
            Check.Length(executableFile, nameof(executableFile), 36);
            Check.NotNull(encodeZipFile, nameof(encodeZipFile));
            Check.Length(encodeZipFile, nameof(encodeZipFile), 15);

            AcType = acType;
            EngineType = engineType;
            IsEnabled = isEnabled;
            ExecutableFile = executableFile;
            EncodeZipFile = encodeZipFile;
        }
    }
}
