/*
 * Holds mail state as a singleton: a mail list, details keyed by id, the selected details and the
 * id requested last. InitMailData fills the list with fixed entries, and getMailDataDetails
 * records an id and asks the network manager for that mail.
 */
using System.Collections.Generic;
using Calratec;
using UnityEngine;
public class CSystemMailDataManager : ISingleton<CSystemMailDataManager>
{
    public List<CMailData> MailDataList = new List<CMailData>();
    public Dictionary<int, CMailData> MailDataDetailsList = new Dictionary<int, CMailData>();
    public CMailData CurChoiseDetails;
    public int ReadyReadMailID_;

    /// <summary>
    /// Appends ten entries, notices with IDs 0 to 4 and welfare mails with IDs 5 to 9; it never
    /// clears the list, so a second call adds ten more.
    /// </summary>
    private void InitDataList()
    {
        for (int i = 0; i < 5; i++)
        {
            CMailData data = new CMailData();
            data.ID = i;
            data.Type = EMailType.EN_MAIL_NOTICE;
            data.Title = "元旦更新预告";
            data.FromName = "西游取经委员会";
            data.StartData = "2014-21-25";
            MailDataList.Add(data);
        }

        for (int i = 5; i < 10; i++)
        {
            CMailData data = new CMailData();
            data.ID = i;
            data.Type = EMailType.EN_MAIL_WELFARE;
            data.Title = "西游福利大回放";
            data.FromName = "西游取经委员会";
            data.StartData = "2014-21-01";
            MailDataList.Add(data);
        }
    }

    public void InitMailData()
    {
        InitDataList();
    }

    /// <summary>
    /// Adds details for IDs 0 to 9, each carrying two goods entries (ID 101 with number 10, ID 202
    /// with number 20). Dictionary.Add throws on a repeated key, so a second call fails at ID 0.
    /// </summary>
    private void InitMailDataDetailsList()
    {
        for (int i = 0; i < 5; i++)
        {
            CMailData data = new CMailData();
            data.Desc = "[00000000]喜迎[7c5c18FF]喜迎元旦，西游取经程序组即将在12月30日0:00-0:30期间更新元旦特别版，届时将无法登陆游戏。请大家提前做好准备。本次更新的主要内容有：\n            [514537]1、新增元旦礼包出售。\n            2、新增活动：欢乐砸蛋蛋\n            3、新增活动：欢乐砸蛋蛋\n           4、新增活动：欢乐砸蛋蛋\n            5、新增活动：欢乐砸蛋蛋\n            6、新增活动：欢乐砸蛋蛋\n[7c5c18FF]更新维护结束后，所有通关第一场景的玩家都将获得以下补偿";
            data.Title = "欢乐庆元旦跟新预告";
            data.FromName = "西游取经委员会";
            data.ID = i;
            data.Type = EMailType.EN_MAIL_NOTICE;
            data.ReceviceWelfare = new List<CGoodsData>();
            CGoodsData goodsData = new CGoodsData();
            goodsData.ID = 101;
            goodsData.Number = 10;
            data.ReceviceWelfare.Add(goodsData);

            CGoodsData goodsData2 = new CGoodsData();
            goodsData2.ID = 202;
            goodsData2.Number = 20;
            data.ReceviceWelfare.Add(goodsData2);

            MailDataDetailsList.Add(data.ID, data);
        }

        for (int i = 5; i < 10; i++)
        {
            CMailData data = new CMailData();
            data.Desc = "[00000000]喜迎[7c5c18FF]各位辛苦保护唐僧的大哥哥大姐姐们，双十一离我们渐渐远去，双十二即将到来。西游取经委员会给大家又送福利啦：[00000000]喜迎[7c5c18FF]各位辛苦保护唐僧的大哥哥大姐姐们，双十一离我们渐渐远去，双十二即将到来。西游取经委员会给大家又送福利啦：[00000000]喜迎[7c5c18FF]各位辛苦保护唐僧的大哥哥大姐姐们，双十一离我们渐渐远去，双十二即将到来。西游取经委员会给大家又送福利啦：";
            data.Title = "西游福利大回放";
            data.FromName = "西游取经委员会";
            data.ID = i;
            data.Type = EMailType.EN_MAIL_WELFARE;
            data.ReceviceWelfare = new List<CGoodsData>();
            CGoodsData goodsData = new CGoodsData();
            goodsData.ID = 101;
            goodsData.Number = 10;
            data.ReceviceWelfare.Add(goodsData);

            CGoodsData goodsData2 = new CGoodsData();
            goodsData2.ID = 202;
            goodsData2.Number = 20;
            data.ReceviceWelfare.Add(goodsData2);

            MailDataDetailsList.Add(data.ID, data);
        }
    }

    /// <summary>
    /// ReadyReadMailID_ holds the requested id after the request is sent; each call overwrites it.
    /// </summary>
    public void  getMailDataDetails(int id)
    {
        ReadyReadMailID_ = id;
        ISingleton<CNetWorkDataManager>.Instance().GetEmailDetails(id);
    }
}
