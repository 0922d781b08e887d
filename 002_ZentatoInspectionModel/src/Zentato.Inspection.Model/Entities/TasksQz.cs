/*
 * Defines a scheduled task and its trigger details. TasksQz holds the store, name, group, cron
 * text, assembly and class names, run counts, time window, trigger type and job parameters.
 * TaskInfoDto rows carry job and trigger names and a status string, and can point back to their
 * task through TasksQzId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    
    public class TaskInfoDto
    {
        public string jobId { get; set; }
        public string jobName { get; set; }
        public string jobGroup { get; set; }
        public string triggerId { get; set; }
        public string triggerName { get; set; }
        public string triggerGroup { get; set; }
        public string triggerStatus { get; set; }

        public Guid? TasksQzId { get; set; } // Foreign key for TasksQz
        public virtual TasksQz TasksQz { get; set; } // Reference property

    }

    public class TasksQz : BaseViewModel
    {
        /// <summary>
        /// Each new object gets a fresh Guid, and CreateTime takes the local clock at construction,
        /// so neither needs setting before a new task is saved.
        /// </summary>
        [Key]
        public Guid Id { get; set; } = Guid.NewGuid();
        [Required]
        [MaxLength(50)]
        public string C_StoreCode { get; set; }
        [MaxLength(200)]
        public string Name { get; set; }
        [MaxLength(200)]
        public string JobGroup { get; set; }
        [MaxLength(200)]
        public string Cron { get; set; }
        [MaxLength(200)]
        public string AssemblyName { get; set; }
        [MaxLength(200)]
        public string ClassName { get; set; }
        [MaxLength(1000)]
        public string Remark { get; set; }
        [Required]
        public int RunTimes { get; set; }
        /// <summary>
        /// Nullable but [Required], so validation rejects a task whose begin or end time is null.
        /// </summary>
        [Required]
        public DateTime? BeginTime { get; set; }
        [Required]
        public DateTime? EndTime { get; set; }
        [Required]
        public int TriggerType { get; set; }
        public int IntervalSecond { get; set; }
        public int CycleRunTimes { get; set; }
        public string JobParams { get; set; }
        public bool? IsDeleted { get; set; }
        public Guid CreateBy { get; set; }
        public bool IsStart { get; set; } = false;
        public DateTime CreateTime { get; set; } = DateTime.Now;


        public List<TaskInfoDto> Triggers { get; set; }
        public virtual ICollection<TaskInfoDto> TaskInfoDtos { get; set; }
    }
}
