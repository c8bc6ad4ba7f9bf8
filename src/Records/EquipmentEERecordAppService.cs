/*
 * Serves read-only, permission-checked queries over equipment pass records and computes a daily
 * in/out tally for a client group. The list filter and the tally both start the same way: they
 * load the ids of the group's clients from the client repository and keep only records with one of
 * those ids. The tally then replays today's records in time order, remembering each person's last
 * direction.
 */
using Zalvotia.Ics.EquipmentEE.Clients;
using Zalvotia.Ics.EquipmentEE.Enums;
using Zalvotia.Ics.EquipmentEE.Records.Dtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.EquipmentEE.Records
{
    public class EquipmentEERecordAppService : ReadOnlyAppService<EquipmentEERecord, EquipmentEERecordDto, Guid, EquipmentEERecordGetListInput>, IEquipmentEERecordAppService
    {
        private readonly IEquipmentEERecordRepository _repository;

        private readonly IEquipmentEEClientRepository _clientRepository;

        /// <summary>
        /// Single-record and list reads share one permission policy, so granting it allows both.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "EquipmentEE.EquipmentEERecord";
        protected override string GetListPolicyName { get; set; } = "EquipmentEE.EquipmentEERecord";

        public EquipmentEERecordAppService(IEquipmentEERecordRepository repository, IEquipmentEEClientRepository clientRepository)
            : base(repository)
        {
            _repository = repository;
            _clientRepository = clientRepository;
        }

        /// <summary>
        /// 重写基类查询方法
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        protected override async Task<IQueryable<EquipmentEERecord>> CreateFilteredQueryAsync(EquipmentEERecordGetListInput input)
        {
            var queryable = await base.CreateFilteredQueryAsync(input);

            if (input.ClientGroupId != null)
            {
                // The group's client ids are loaded into memory first, and records are then
                // matched by ClientId. A group with no clients gives an empty array and therefore
                // no records.
                var clientIdArr = (await _clientRepository.GetListAsync(x => x.GroupId == input.ClientGroupId)).Select(x => x.Id).ToArray();
                queryable = queryable.Where(x => clientIdArr.Contains(x.ClientId));
            }

            // Each optional filter applies only when its input is set. The time range includes
            // RecordTimeStart and excludes RecordTimeEnd, and the text fields match by substring.
            return queryable
                .WhereIf(input.InfoId != null, x => x.InfoId == input.InfoId)
                .WhereIf(input.RecordTimeStart != null, x => x.RecordTime >= input.RecordTimeStart)
                .WhereIf(input.RecordTimeEnd != null, x => x.RecordTime < input.RecordTimeEnd)
                .WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name))
                .WhereIf(!input.Type.IsNullOrWhiteSpace(), x => x.Type.Contains(input.Type))
                .WhereIf(!input.Operation.IsNullOrWhiteSpace(), x => x.Operation.Contains(input.Operation))
                .WhereIf(input.Direction != null, x => x.Direction == input.Direction);
        }

        /// <summary>
        /// 获取分组下今日登录人数总量
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public virtual async Task<EquipmentEERecordCountDto> GetTodayCountAsync(Guid groupId)
        {
            var clientList = await _clientRepository.GetListAsync(x => x.GroupId == groupId);
            var clientIdArr = clientList.Select(x => x.Id).ToArray();

            int inCount = 0;
            int outCount = 0;

            // DateTime.Today is local midnight of the current day, so only records from that point
            // onward are counted.
            var recordList = await _repository.GetListAsync(x => clientIdArr.Contains(x.ClientId) && x.RecordTime >= DateTime.Today);

            // 人（通过infoId）的上一条记录
            Dictionary<Guid, EquipmentEEDirection> tempDict = new Dictionary<Guid, EquipmentEEDirection>();

            // Records are replayed in time order so the dictionary holds each person's previous
            // direction. For In, In, Out, In, the result is in 2 and out 1, because the repeated
            // In is skipped as the direction did not change.
            foreach (var item in recordList.OrderBy(x => x.RecordTime))
            {
                if (tempDict.ContainsKey(item.InfoId) == false || tempDict[item.InfoId] != item.Direction)
                {
                    switch (item.Direction)
                    {
                        case EquipmentEEDirection.In:
                            inCount++;
                            break;
                        case EquipmentEEDirection.Out:
                            // An Out counts only if the same person already has a record today, so
                            // a first record of Out adds to neither count.
                            if (tempDict.ContainsKey(item.InfoId))
                            {
                                outCount++;
                            };
                            break;
                        default:
                            break;
                    }
                }
                // The direction is stored for every record, counted or not, so each later change
                // is compared with the latest one.
                tempDict[item.InfoId] = item.Direction;
            }

            // Current is the difference of the two counts; for example, in 2 and out 1 give 1.
            return new EquipmentEERecordCountDto
            {
                In = inCount,
                Out = outCount,
                Current = inCount - outCount
            };
        }
    }
}
