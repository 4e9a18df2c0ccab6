-- 主页(UI02.HomePagePanel)的 Lua 部分，LuaManager 启动时执行
-- HomePagePanel.cs 在 _Init 里取这个全局表和它的函数，并设 HomePagePanel.gameObject = 界面根物体；
-- 每次打开依次调 Awake、OnEnable、OnShow(params)、Start，每帧调 Update，关闭时调 OnDestroy
-- calls 按顺序记下调过的函数(Update 只计数到 updateCount)，params 是最近一次 OnShow 收到的参数表

HomePagePanel = {
    calls = {},
    params = nil,
    updateCount = 0,
}

local function record(name)
    table.insert(HomePagePanel.calls, name)
    local go = HomePagePanel.gameObject
    print("HomePagePanel." .. name .. "......" .. (go and go.name or "nil"))
end

function HomePagePanel.Awake()
    record("Awake")
end

function HomePagePanel.OnEnable()
    record("OnEnable")
end

function HomePagePanel.OnShow(params)
    HomePagePanel.params = params
    record("OnShow")
end

function HomePagePanel.Start()
    record("Start")
end

function HomePagePanel.Update()
    HomePagePanel.updateCount = HomePagePanel.updateCount + 1
end

function HomePagePanel.OnDestroy()
    record("OnDestroy")
end
