-- PBO.Data database schema: every table and view the code reads.
-- Make a database with: sqlite3 pbo.db < schema.sql

CREATE TABLE pbo_type (id INTEGER PRIMARY KEY, name TEXT NOT NULL);

CREATE TABLE pbo_stats (id INTEGER PRIMARY KEY, name TEXT NOT NULL);

CREATE TABLE pbo_ability (id INTEGER PRIMARY KEY, name TEXT NOT NULL, info TEXT);

CREATE TABLE pbo_item (
  itemid INTEGER PRIMARY KEY, poid INTEGER NOT NULL DEFAULT 0, newid INTEGER NOT NULL DEFAULT 0,
  name TEXT NOT NULL, info TEXT);

CREATE TABLE pbo_pm (
  PmId INTEGER PRIMARY KEY, Number INTEGER NOT NULL, Forme INTEGER NOT NULL DEFAULT 0, Name TEXT NOT NULL,
  Trait1 INTEGER NOT NULL DEFAULT 0, Trait2 INTEGER NOT NULL DEFAULT 0,
  EggGroup1 INTEGER NOT NULL DEFAULT 0, EggGroup2 INTEGER NOT NULL DEFAULT 0,
  GenderRestriction INTEGER NOT NULL DEFAULT 0, Weight REAL NOT NULL DEFAULT 0,
  HpBase INTEGER NOT NULL DEFAULT 0, AtkBase INTEGER NOT NULL DEFAULT 0, DefBase INTEGER NOT NULL DEFAULT 0,
  SpeedBase INTEGER NOT NULL DEFAULT 0, SpAtkBase INTEGER NOT NULL DEFAULT 0, SpDefBase INTEGER NOT NULL DEFAULT 0,
  Type1 INTEGER NOT NULL DEFAULT 0, Type2 INTEGER NOT NULL DEFAULT 0, BeforeEvolution INTEGER NOT NULL DEFAULT 0,
  FrontImage INTEGER NOT NULL DEFAULT 0, FrontImageF INTEGER NOT NULL DEFAULT 0,
  BackImage INTEGER NOT NULL DEFAULT 0, BackImageF INTEGER NOT NULL DEFAULT 0,
  Icon INTEGER NOT NULL DEFAULT 0, Frame INTEGER NOT NULL DEFAULT 0, FrameF INTEGER NOT NULL DEFAULT 0,
  UsageCount INTEGER NOT NULL DEFAULT 0);

CREATE TABLE pbo_move (
  MoveId INTEGER PRIMARY KEY, Name TEXT NOT NULL, OldName TEXT, Info TEXT,
  Accuracy INTEGER NOT NULL DEFAULT 0, AddEffect1 INTEGER NOT NULL DEFAULT 0, AddEffect2 INTEGER NOT NULL DEFAULT 0,
  AddEffectOdds INTEGER NOT NULL DEFAULT 0, Effect INTEGER NOT NULL DEFAULT 0, Category INTEGER NOT NULL DEFAULT 0,
  Power INTEGER NOT NULL DEFAULT 0, PP INTEGER NOT NULL DEFAULT 0, Priority INTEGER NOT NULL DEFAULT 0,
  TargetId INTEGER NOT NULL DEFAULT 0, TypeId INTEGER NOT NULL DEFAULT 0,
  Contact BOOLEAN NOT NULL DEFAULT 0, Sound BOOLEAN NOT NULL DEFAULT 0, KingRock BOOLEAN NOT NULL DEFAULT 0,
  Snatchable BOOLEAN NOT NULL DEFAULT 0, AttackAtTarget BOOLEAN NOT NULL DEFAULT 0,
  Substitute BOOLEAN NOT NULL DEFAULT 0, Protectable BOOLEAN NOT NULL DEFAULT 0, Punch BOOLEAN NOT NULL DEFAULT 0);

-- LearnType holds a PBO.Data.LearnType, WithoutTraitId the trait that cannot learn the move.
CREATE TABLE pbo_pm_learn (
  id INTEGER PRIMARY KEY, pid INTEGER NOT NULL, moveid INTEGER NOT NULL, LearnType INTEGER NOT NULL DEFAULT 0,
  Info TEXT NOT NULL DEFAULT '', WithoutTraitId INTEGER NOT NULL DEFAULT 0);

-- Random team sets; a move column lists alternatives split by '|', and "237.10" is hidden power of type 10.
CREATE TABLE sg_pm_list (
  id INTEGER PRIMARY KEY, pmid INTEGER NOT NULL, ability INTEGER NOT NULL DEFAULT 0, item INTEGER NOT NULL DEFAULT 0,
  nature INTEGER NOT NULL DEFAULT 0, hp INTEGER NOT NULL DEFAULT 0, atk INTEGER NOT NULL DEFAULT 0,
  def INTEGER NOT NULL DEFAULT 0, spa INTEGER NOT NULL DEFAULT 0, spd INTEGER NOT NULL DEFAULT 0,
  spe INTEGER NOT NULL DEFAULT 0, move1 TEXT, move2 TEXT, move3 TEXT, move4 TEXT);

-- Battle messages: a template with {0}-style arguments and its colour as an ARGB integer.
CREATE TABLE pbo_msg (id INTEGER PRIMARY KEY, key TEXT NOT NULL UNIQUE, template TEXT NOT NULL, argb INTEGER NOT NULL DEFAULT -16777216);

-- The IVs that give hidden power of a type.
CREATE TABLE pbo_hiddenpower (
  typeid INTEGER PRIMARY KEY, Hp INTEGER NOT NULL, Atk INTEGER NOT NULL, Def INTEGER NOT NULL,
  Spe INTEGER NOT NULL, SpA INTEGER NOT NULL, SpD INTEGER NOT NULL);

CREATE VIEW V_Dex_LearnMove AS
  SELECT l.pid pmid, m.Name Name, t.name Type, m.Category Category, l.LearnType LearnBy
  FROM pbo_pm_learn l JOIN pbo_move m ON m.MoveId = l.moveid LEFT JOIN pbo_type t ON t.id = m.TypeId;

CREATE VIEW V_Move_Grid AS
  SELECT m.MoveId, m.Name, m.TypeId, t.name Type, m.Category, m.Power, m.Accuracy, m.PP, m.Info
  FROM pbo_move m LEFT JOIN pbo_type t ON t.id = m.TypeId;

CREATE VIEW V_Team_Move AS
  SELECT DISTINCT l.pid pid, m.MoveId moveid, m.Name name, m.TypeId movetype, m.Category category, m.Power power
  FROM pbo_pm_learn l JOIN pbo_move m ON m.MoveId = l.moveid;

CREATE VIEW v_hiddentype AS
  SELECT h.typeid, t.name Name, h.Hp, h.Atk, h.Def, h.Spe, h.SpA, h.SpD
  FROM pbo_hiddenpower h JOIN pbo_type t ON t.id = h.typeid;

CREATE VIEW v_rnd_ids AS SELECT DISTINCT pmid FROM sg_pm_list;
