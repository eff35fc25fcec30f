-- Sample rows for the README example: load after PBO.Data/schema.sql.
INSERT INTO pbo_type VALUES (3,'Flying'),(5,'Ground'),(10,'Fire'),(13,'Electric');
INSERT INTO pbo_stats VALUES (0,'HP'),(1,'Attack'),(2,'Defense'),(3,'Speed'),(4,'Sp. Atk'),(5,'Sp. Def');
INSERT INTO pbo_ability VALUES (9,'Static','May paralyze on contact.'),(31,'Lightningrod','Draws Electric moves.'),
  (66,'Blaze','Powers up Fire moves in a pinch.'),(69,'Rock Head','Protects from recoil.'),(94,'Solar Power','Boosts Sp. Atk in sun.');
INSERT INTO pbo_item(itemid,poid,newid,name,info) VALUES (0,0,0,'None',''),(105,1,236,'Light Ball','Doubles Pikachu''s Attack.'),
  (111,2,258,'Thick Club','Doubles Cubone''s Attack.'),(114,3,220,'Choice Band','Boosts Attack, locks the move.');
INSERT INTO pbo_pm(PmId,Number,Forme,Name,Trait1,Trait2,EggGroup1,EggGroup2,GenderRestriction,Weight,
  HpBase,AtkBase,DefBase,SpeedBase,SpAtkBase,SpDefBase,Type1,Type2) VALUES
  (1,25,0,'Pikachu',9,31,10,11,0,6.0,35,55,40,90,50,50,13,0),
  (2,6,0,'Charizard',66,94,3,4,0,90.5,78,84,78,100,109,85,10,3),
  (3,104,0,'Cubone',69,31,3,0,0,6.5,50,50,95,35,40,50,5,0);
INSERT INTO pbo_move(MoveId,Name,OldName,Info,Accuracy,Category,Power,PP,TypeId,Contact) VALUES
  (53,'Flamethrower','Flamethrower','May burn.',100,1,95,15,10,0),(85,'Thunderbolt','Thunderbolt','May paralyze.',100,1,95,15,13,0),
  (89,'Earthquake','Earthquake','Hits all around.',100,0,100,10,5,0),(98,'Quick Attack','QuickAttack','Strikes first.',100,0,40,30,1,1),
  (155,'Bonemerang','Bonemerang','Hits twice.',90,0,50,10,5,0),(403,'Air Slash','AirSlash','May flinch.',95,1,75,20,3,0);
INSERT INTO pbo_pm_learn(pid,moveid,LearnType) VALUES (1,85,0),(1,98,0),(2,53,0),(2,403,0),(2,89,1),(3,155,0),(3,89,1);
INSERT INTO pbo_msg(id,key,template,argb) VALUES (1,'SendOut','{0} sent out {1} ({2}, holding {3})!',-16776961);
