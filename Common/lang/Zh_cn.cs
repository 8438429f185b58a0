using System;
using System.Collections.Generic;

namespace Common.lang
{
    /// <summary>
    /// 附属汉语简体缺少类
    /// </summary>
    public static class Zh_cn
    {
        /// <summary>
        /// 汉语简体缺少类
        /// </summary>
        public static Dictionary<String, String> Default = new Dictionary<String, String>() {
{"chuangshuruyi", "创建新算式"},
{"dengyu", "等于"},
{"gongxingminzu","共 %s 个民族"},
{"gongxinshuju","共处理后 %s 行数据"},
{"shuruzhiduingjihejinhangjisuan", "输入值对应集合进行计算\n如果不添加1,2,3,4,5类型数据,则默认为所有"},
{"xinjianminzuxinjianrenn","%s  新建共 %s 人"},
{"xinjiangwangshixiaofei","新疆玩视频共消费 %s  积分, 共赚积分 %s"},
{"xinjiangwangshipinliuliang", "新疆玩视频流量已经使用 %s, 共 %s MB流量"},
{"xinxiangdetails","%s 条信息详情"},
{"liubianzhiandkanguanggao", "将页面向下移动将出现 '刷新规则' 字样,\n点击之看视频广告 提现前将自动刷新数据"},
{"xinjiangxinjiangxinjiang", "新疆的,新疆的,新新新疆的"},
{"quzhiwanshipinsiyantu", "区区玩视频试验图"},
{"shiyongdejiaobenfawenti", "使用的脚本发生问题为了脚本的正确使用点击 FAQ 查看."},
{"houtaishujuweicixinxi", "后台数据为此文字"},
{"houtaishujuweicixinxi2", "你可能需要更新脚本到最新"},
{"lvxingjieanquan", "旅行者请保证账户安全累计账时多时提现金额更大可首先选择200或50的提现方式"},
{"tiachargaotobuzou", "随管理者所用脚步"},
{"yuner243xinjiang", "于二四三新疆为地点锁定"},
{"ZFB", "支付宝登录不成功需要完成短视频才能登陆首页需要完成短视频才能登陆首页角色知道/获取不到角色"},
{"nbzblsnjr", "N变真螺丝钉金融雷死你角色知道/获取不到角色"},
{"szkl", "双重空255或所有结尾且处于最大条目00手续费角色"},
{"swfnzmklk", "数伟非你莫属空拉开领空"},
{"swfnzmkl", "数伟非你莫属空拉开领"},
{"xquoznvnbls", "1个券喂你吃N变螺丝钉"},
{"glkad", "管理卡加点地时空立刻拉萨空军"},
{"jianzhzhinonhgn", "建筑在弱视在弱视已死"},
{"jzzrzsys", "建筑在弱视在弱视已死"},
{"wicikxn", "我的快镜手写镐镐镐缺"},
{"sdfswf", "数数非数非菲菲菲非非非非非非非"},
{"swfswfswwf", "非死的发数非非非"},
{"zzhhjghjg", "这些划出几个花花罚款"},
{"jlkahdswfdfssms", "见了卡怀德是个发的时间是数非送的死"},
{"nbsdfdfvdsdbvgvfg", "男不算地方的第一人碧桂园和法国电影显然"},
{"jdskjaddfasdad", "加点数科技按还是的患上"},
{"FAQ", "你可能需要更新脚本到最新"},
{"appv", "版本更新&nbsp;说明&nbsp;最新版&nbsp;<span style=\"color:red\">来自 示例团队</span>"},
{"appc", "服务器修改。。。神马都没的说高服务器有力的服务"},
{"bbc", "还是感觉噶苏格兰神马的工具客户代发需更新脚本到最新"},
{"bbv", "加大版首发科技上看看是不是有删除广告和上优化和面对化"},
{"dfv", "开发地方雷打不动服务器大放送 \"\"大法师的发生的"},
{"adf", "啊热点首发在能力动漫软件快过去快的广泛大概覅"},
{"cfdgrtrgvfhf", "就分物理拖上刀片时代拖把第三方denv大法官萨达撒哈萨客人社会人士都会科技大学发生大法师的说法的时间萨达舒服的舒服大概v"},
{"yilaichuanj", ""},
{"wsqryc", "违事欺人远场"},
{"xgazh", "不想给安装极宠总与会不给安装极宠与会"},
{"lvnhxbzbzyedlvnhxbzbzye", "滤虹吸办子办子一个糊住下面这吊毛子的螺丝纳合虾米半子办子一个糊住下面这吊毛子的螺丝纳合虾米半"},
{"rjytsjdcdsjlywmtyskaa", "如今一天时间杜撰断手脸与五美同样是油块暗啊"},
{"hlxbzbzyedlsnhxmbzbzye", "滤虹吸办子办子一个糊住下面这吊毛子的螺丝纳合虾米半个螺丝纳和虾米坝子一个糊住下面这吊毛子的螺丝纳合虾米半"},
{"rjytsjdcdsjlywmtysk", "如今一天时间杜撰断手脸与五美同样是油块"},
{"bzbzyedlsnhxmbzbzye", "办子办子一个糊住下面这吊毛子的螺丝纳合虾米接办子一个糊住下面这吊毛子的螺丝纳合虾米半"},
{"rjytsjdcdsjlywmty", "如今一天时间杜撰断手脸与五美同样是油块矮身体"},
};
    }
}
