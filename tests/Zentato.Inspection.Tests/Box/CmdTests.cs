/*
 * Tests the command service across three kinds of record: commands scoped by an org code,
 * instructions scoped by a box code, and links that bind a command to an instruction with an
 * execution order. Each test scopes its searches with a Guid-based org or box code. Audit fields
 * are filled from the session: C_CreateBy and C_LastUpdatedBy hold the user id as a string, and
 * C_Creator and C_Modifier hold the user name. Delete rules differ by kind: command delete removes
 * the row and disable only sets status "0". Instruction delete is soft unless a flag is passed,
 * and any command or instruction still linked refuses removal. Links must therefore be deleted
 * before the records they join.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Service.DEV.Interface;

namespace Zentato.Inspection.Tests.Box
{
    [Collection(InspectionCollection.Name)]
    public class CmdTests
    {
        private readonly InspectionHost _host;

        public CmdTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Guid without hyphens, used as an org or box code so that searches see only this test's
        /// rows.
        /// </summary>
        private static string Unique() => Guid.NewGuid().ToString("N");

        [Fact]
        public async Task ManageCommands()
        {
            var user = Guid.NewGuid();
            // The user name given here is what comes back as C_Creator and C_Modifier.
            using var session = _host.SignIn(user, userName: "张三");
            var service = session.Get<IDEVCmdService>();
            var org = Unique();
            // Only the first command sets B_RollBack. The second omits it.
            await service.CreateOneAsync(new DevCmdViewModel { C_Name = "开灯", C_Number = "1", C_Type = "2", C_OrgCode = org, B_RollBack = 1 });
            await service.CreateOneAsync(new DevCmdViewModel { C_Name = "关灯", C_Number = "2", C_Type = "2", C_OrgCode = org });

            var search = new DevCmdSearchModel { C_OrgCode = org };
            var commands = (await service.GetConditionAsync(search)).ToList();
            // The results come back as 开灯 then 关灯, which matches both their creation order and
            // their C_Number values.
            Assert.Equal((2, "开灯,关灯"), (search.TotalCount, string.Join(",", commands.Select(c => c.C_Name))));
            var on = commands[0];
            // C_CreateBy holds the user id as a string, and B_RollBack reads back as the unsigned
            // value 1.
            Assert.Equal((user.ToString(), "张三", "1", 1UL), (on.C_CreateBy, on.C_Creator, on.C_Status, on.B_RollBack));

            on.C_Description = "打开照明";
            on.B_RollBack = 0;
            // The view model that was read is passed back as the update model after two fields are
            // changed in place.
            await service.UpdateAsync(on.C_ID, on);
            var edited = await service.GetByIdAsync(on.C_ID);
            Assert.Equal(("打开照明", 0UL, user.ToString(), "张三"), (edited.C_Description, edited.B_RollBack, edited.C_LastUpdatedBy, edited.C_Modifier));
            // The update keeps the original creation time.
            Assert.Equal(on.D_CreateOn, edited.D_CreateOn);

            // Disable sets status "0" but keeps the row, so a status "1" search then returns only
            // the other command.
            await service.DisableAsync(on.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(on.C_ID)).C_Status);
            Assert.Equal("关灯", (await service.GetConditionAsync(new DevCmdSearchModel { C_OrgCode = org, C_Status = "1" })).Single().C_Name);

            await service.DeleteAsync(on.C_ID);
            // After a hard delete, GetByIdAsync returns null instead of throwing.
            Assert.Null(await service.GetByIdAsync(on.C_ID));
        }

        [Fact]
        public async Task ManageInstructions()
        {
            using var session = _host.SignIn(userName: "李四");
            var service = session.Get<IDEVCmdService>();
            var box = Unique();
            await service.InstructionCreateOneAsync(new DevInstructionViewModel { C_Name = "读温度", C_Number = "1", C_Protocol = "0", C_Params = "01 03", C_BoxCode = box });
            // The second instruction has no C_Params and uses a different protocol, which the
            // protocol filter below relies on.
            await service.InstructionCreateOneAsync(new DevInstructionViewModel { C_Name = "读湿度", C_Number = "2", C_Protocol = "1", C_BoxCode = box });

            var search = new DevInstructionSearchModel { C_BoxCode = box };
            var list = (await service.GetInstructionConditionAsync(search)).ToList();
            Assert.Equal((2, "读温度,读湿度"), (search.TotalCount, string.Join(",", list.Select(i => i.C_Name))));
            var temperature = list[0];
            Assert.Equal(("李四", "1"), (temperature.C_Creator, temperature.C_Status));
            Assert.Equal("读湿度", (await service.GetInstructionConditionAsync(new DevInstructionSearchModel { C_BoxCode = box, C_Protocol = "1" })).Single().C_Name);

            temperature.C_Params = "01 03 00 01";
            // The fetched instruction is sent back with only C_Params changed, and C_Modifier then
            // records the session's user name.
            await service.InstructionUpdateAsync(temperature.C_ID, temperature);
            var edited = await service.GetInstructionByIdAsync(temperature.C_ID);
            Assert.Equal(("01 03 00 01", "李四"), (edited.C_Params, edited.C_Modifier));

            // without bol the instruction is only switched off, with bol it is removed
            await service.InstructionDeleteAsync(temperature.C_ID);
            Assert.Equal("0", (await service.GetInstructionByIdAsync(temperature.C_ID)).C_Status);
            await service.InstructionDeleteAsync(temperature.C_ID, true);
            Assert.Null(await service.GetInstructionByIdAsync(temperature.C_ID));
        }

        [Fact]
        public async Task ManageCommandInstructionLinks()
        {
            using var session = _host.SignIn(userName: "王五");
            var service = session.Get<IDEVCmdService>();
            var org = Unique();
            var box = Unique();
            await service.CreateOneAsync(new DevCmdViewModel { C_Name = "巡检", C_OrgCode = org });
            var cmd = (await service.GetConditionAsync(new DevCmdSearchModel { C_OrgCode = org })).Single();
            foreach (var name in new[] { "第一步", "第二步", "第三步" })
                await service.InstructionCreateOneAsync(new DevInstructionViewModel { C_Name = name, C_Number = name, C_BoxCode = box });
            var steps = (await service.GetInstructionConditionAsync(new DevInstructionSearchModel { C_BoxCode = box })).ToDictionary(i => i.C_Name, i => i.C_ID);

            // The links are created in the order 2, 1, 3, so the ordering assertions below prove
            // sorting by I_ExeOrder rather than by insertion.
            await service.CmdInstructionCreateOneAsync(new DevCmdInstructionViewModel { C_CmdCode = cmd.C_ID, C_Instruction = steps["第二步"], I_ExeOrder = 2 });
            await service.CmdInstructionCreateOneAsync(new DevCmdInstructionViewModel { C_CmdCode = cmd.C_ID, C_Instruction = steps["第一步"], I_ExeOrder = 1 });
            await service.CmdInstructionCreateOneAsync(new DevCmdInstructionViewModel { C_CmdCode = cmd.C_ID, C_Instruction = steps["第三步"], I_ExeOrder = 3 });

            var search = new DevCmdInstructionSearchModel { C_CmdCode = cmd.C_ID };
            var links = (await service.GetCmdInstructionConditionAsync(search)).ToList();
            // C_InstructionName and C_CmdName are joined from the linked instruction and command,
            // and C_Creator comes from the session.
            Assert.Equal((3, "第一步,第二步,第三步"), (search.TotalCount, string.Join(",", links.Select(l => l.C_InstructionName))));
            Assert.All(links, l => Assert.Equal(("巡检", "王五"), (l.C_CmdName, l.C_Creator)));
            // GetInstructionByCmdCode returns the instructions themselves, ordered by the
            // execution order of their links.
            var byCmd = await service.GetInstructionByCmdCode(new DevInstructionSearchModel { CmdCode = cmd.C_ID });
            Assert.Equal(new[] { "第一步", "第二步", "第三步" }, byCmd.Select(i => i.C_Name));

            var third = links[2];
            // Setting the third link's order to 0 moves its instruction to the front, because 0
            // sorts before 1 in ascending order.
            third.I_ExeOrder = 0;
            await service.CmdInstructionUpdateAsync(third.C_ID, third);
            Assert.Equal(0, (await service.GetCmdInstructionByIdAsync(third.C_ID)).I_ExeOrder);
            Assert.Equal("第三步", (await service.GetInstructionByCmdCode(new DevInstructionSearchModel { CmdCode = cmd.C_ID })).First().C_Name);

            // linked commands and instructions can't be removed
            Assert.Equal("该数据已被关联，无法删除", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(cmd.C_ID))).Message);
            // A hard delete of a linked instruction is also refused, and the instruction is still
            // there afterwards.
            Assert.Equal("该数据已被关联，无法删除", (await Assert.ThrowsAsync<Exception>(() => service.InstructionDeleteAsync(steps["第三步"], true))).Message);
            Assert.NotNull(await service.GetInstructionByIdAsync(steps["第三步"]));

            // Removing every link first clears the relation, and only then does the command delete
            // succeed.
            foreach (var link in links)
                await service.CmdInstructionDeleteAsync(link.C_ID);
            Assert.Null(await service.GetCmdInstructionByIdAsync(third.C_ID));
            await service.DeleteAsync(cmd.C_ID);
            Assert.Null(await service.GetByIdAsync(cmd.C_ID));
        }

        [Fact]
        public async Task UnknownCommandsAndInstructionsAreRefused()
        {
            // A licensed session with no user. For unknown ids, delete and disable share one
            // message and update uses another.
            using var session = _host.SignIn(licence: "L1");
            var service = session.Get<IDEVCmdService>();
            var id = Unique();
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(id))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DisableAsync(id))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(id, new DevCmdViewModel()))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.InstructionDeleteAsync(id))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.InstructionUpdateAsync(id, new DevInstructionViewModel()))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.CmdInstructionDeleteAsync(id))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.CmdInstructionUpdateAsync(id, new DevCmdInstructionViewModel()))).Message);

            // a licensed caller is stamped as the system user
            var org = Unique();
            await service.CreateOneAsync(new DevCmdViewModel { C_Name = "c", C_OrgCode = org });
            var cmd = (await service.GetConditionAsync(new DevCmdSearchModel { C_OrgCode = org })).Single();
            // Saving the unchanged record is enough to restamp it. C_LastUpdatedBy is stored as
            // the string form of the same fixed system id that the box tests compare as a Guid.
            await service.UpdateAsync(cmd.C_ID, cmd);
            Assert.Equal("6e864cbc-5252-11ec-8681-fa163e02b3e4", (await service.GetByIdAsync(cmd.C_ID)).C_LastUpdatedBy);
        }
    }
}
