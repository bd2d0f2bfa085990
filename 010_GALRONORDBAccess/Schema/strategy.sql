-- Tables of the strategy store that ClientStrategyCRUD reads and writes (columns as its SQL names them).
CREATE TABLE IF NOT EXISTS strategy (
    strategy_id INTEGER PRIMARY KEY AUTOINCREMENT,
    client_id TEXT NOT NULL,
    strategy_name TEXT,
    strategy_remark TEXT,
    entrust_price_type INTEGER NOT NULL DEFAULT 0,
    entrust_oc INTEGER NOT NULL DEFAULT 0,
    order_quantity INTEGER NOT NULL DEFAULT 0,
    is_deleted INTEGER NOT NULL DEFAULT 0,
    strategic_expire_date DATETIME,
    strategic_margin REAL NOT NULL DEFAULT 0,
    sort INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS strategy_record (
    record_id INTEGER PRIMARY KEY AUTOINCREMENT,
    strategy_id INTEGER NOT NULL,
    strategy_name TEXT,
    entrust_price_type INTEGER NOT NULL DEFAULT 0,
    entrust_bs INTEGER NOT NULL DEFAULT 0,
    category_code TEXT,
    category_name TEXT,
    option_code TEXT,
    option_name TEXT,
    option_month TEXT,
    order_quantity INTEGER NOT NULL DEFAULT 0,
    theory_hold_amount INTEGER NOT NULL DEFAULT 0,
    choose_hold_amount INTEGER NOT NULL DEFAULT 0,
    opt_cost_price REAL NOT NULL DEFAULT 0,
    entrust_token TEXT,
    entrust_no INTEGER NOT NULL DEFAULT 0,
    is_deleted INTEGER NOT NULL DEFAULT 0,
    sort INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS strategy_record_hedge (
    record_id INTEGER PRIMARY KEY AUTOINCREMENT,
    strategy_id INTEGER NOT NULL,
    strategy_name TEXT,
    entrust_price_type INTEGER NOT NULL DEFAULT 0,
    entrust_bs INTEGER NOT NULL DEFAULT 0,
    category_code TEXT,
    category_name TEXT,
    option_code TEXT,
    option_name TEXT,
    option_month TEXT,
    order_quantity INTEGER NOT NULL DEFAULT 0,
    theory_hold_amount INTEGER NOT NULL DEFAULT 0,
    choose_hold_amount INTEGER NOT NULL DEFAULT 0,
    opt_cost_price REAL NOT NULL DEFAULT 0,
    entrust_token TEXT,
    entrust_no INTEGER NOT NULL DEFAULT 0,
    is_deleted INTEGER NOT NULL DEFAULT 0,
    sort INTEGER NOT NULL DEFAULT 0
);
