/*
 * Loads the game's data tables strictly one after another, then starts the interface manager. The
 * constructor subscribes to the config-complete event, and Init starts the chain with the remote
 * table and creates the network manager. Each completion event carries the table that just
 * finished, and OnConfigComplete uses it to start the next one. The chain ends after the iOS order
 * table, when the core managers are created. The listener must be registered before Init runs so
 * that the first completion is caught.
 */
using System;

public class CGameInit
{
    public CGameInit()
    {
        // Registers before any load starts; each table's completion broadcast passes the finished
        // table object, which OnConfigComplete uses to choose the next step.
        Messenger.AddListener<object>(new Callback<object>(this.OnConfigComplete), new Enum[] { ESystemEventType.EN_CONFIG_COMPLETE });
    }

    public bool Init()
    {
        // This only starts the first load; the rest follow from completion events, so Init returns
        // before the tables are actually loaded.
        this.InitAllConfigs();
        // Calling GetInstance here makes the network manager exist from start-up; the returned
        // object is not kept.
        CNetWorkManager.GetInstance();
        return true;
    }

    /// <summary>
    /// The order of these branches is the load order: a table starts only after the one before it
    /// reports done, e.g. CRemoteConfig finishing starts CBuffExistConfig, and that one finishing
    /// starts CAttributeValueConfig. An object of any type not listed here does nothing, so if a
    /// table never reports completion, every table after it stays unloaded.
    /// </summary>
    private void OnConfigComplete(object config)
    {
        if (config is CRemoteConfig)
        {
            ISingleton<CBuffExistConfig>.Instance().LoadResource();
        }
        else if (config is CBuffExistConfig)
        {
            ISingleton<CAttributeValueConfig>.Instance().LoadResource();
        }
        else if (config is CAttributeValueConfig)
        {
            ISingleton<CGoodsTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CGoodsTempleteConfig)
        {
            ISingleton<CTangSengTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CTangSengTempleteConfig)
        {
            ISingleton<CTangSengSkillConfig>.Instance().LoadResource();
        }
        else if (config is CTangSengSkillConfig)
        {
            ISingleton<CAchievementConfig>.Instance().LoadResource();
        }
        else if (config is CAchievementConfig)
        {
            ISingleton<CDropOutConfig>.Instance().LoadResource();
        }
        else if (config is CDropOutConfig)
        {
            ISingleton<CTaskConfig>.Instance().LoadResource();
        }
        else if (config is CTaskConfig)
        {
            ISingleton<CTowerAttackConfig>.Instance().LoadResource();
        }
        else if (config is CTowerAttackConfig)
        {
            ISingleton<CSkillTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CSkillTempleteConfig)
        {
            ISingleton<CTowerTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CTowerTempleteConfig)
        {
            ISingleton<CEnemyTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CEnemyTempleteConfig)
        {
            ISingleton<CLevelEnemyConfig>.Instance().LoadResource();
        }
        else if (config is CLevelEnemyConfig)
        {
            ISingleton<CEnemySkillConfig>.Instance().LoadResource();
        }
        else if (config is CEnemySkillConfig)
        {
            ISingleton<CNatureDataConfig>.Instance().LoadResource();
        }
        else if (config is CNatureDataConfig)
        {
            ISingleton<CSceneDataConfig>.Instance().LoadResource();
        }
        else if (config is CSceneDataConfig)
        {
            ISingleton<CTipsConfig>.Instance().LoadResource();
        }
        else if (config is CTipsConfig)
        {
            ISingleton<CMapConfig>.Instance().LoadResource();
        }
        else if (config is CMapConfig)
        {
            ISingleton<CDayTaskConfig>.Instance().LoadResource();
        }
        else if (config is CDayTaskConfig)
        {
            ISingleton<CLotteryConfig>.Instance().LoadResource();
        }
        else if (config is CLotteryConfig)
        {
            ISingleton<CFlashSaleConfig>.Instance().LoadResource();
        }
        else if (config is CFlashSaleConfig)
        {
            ISingleton<CRechargeConfig>.Instance().LoadResource();
        }
        else if (config is CRechargeConfig)
        {
            ISingleton<CDayCheckConfig>.Instance().LoadResource();
        }
        else if (config is CDayCheckConfig)
        {
            ISingleton<CGuideModelConfig>.Instance().LoadResource();
        }
        else if (config is CGuideModelConfig)
        {
            ISingleton<CGuideNodeConfig>.Instance().LoadResource();
        }

        else if (config is CGuideNodeConfig)
        {
            ISingleton<CNovicesRewardConfig>.Instance().LoadResource();
        }
        else if (config is CNovicesRewardConfig)
        {
            ISingleton<COrderMMConfig>.Instance().LoadResource();
        }
        else if (config is COrderMMConfig)
        {
            ISingleton<COrderWoConfig>.Instance().LoadResource();
        }
        else if (config is COrderWoConfig)
        {
            ISingleton<COrderEgameConfig>.Instance().LoadResource();
        }
        else if (config is COrderEgameConfig)
        {
            ISingleton<COrderG10086Config>.Instance().LoadResource();
        }
        else if (config is COrderG10086Config)
        {
            ISingleton<COrderIosConfig>.Instance().LoadResource();
        }
        else if (config is COrderIosConfig)
        {
            // This is the last table in the chain, and only here are the managers created, so
            // anything that needs every table must wait for this point.
            this.InitAllCoreManagers();
        }
    }

    //初始化所有配置（包括本地和远程）
    public void InitAllConfigs()
    {
        //加载远程配置
        ISingleton<CRemoteConfig>.Instance().LoadResource();
    }

    //初始化所有管理器
    public bool InitAllCoreManagers()
    {
        // Tells listeners that every table is loaded; this is sent before the window manager
        // exists.
        Messenger.Broadcast(ESystemEventType.EN_SYSTEM_ALLCONFIG_RESCOURSE_EN_SYSTEM_RESCOURSE_COMPLETE);


        //创建和初始化界面管理器
        ISingleton<CUIWindowManager>.Instance();
        // Always returns true.
        return true;
    }


}
