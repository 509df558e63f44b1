-- Sample data of BibleCrawler: loaded by sqlite3 into SQLite/biblecrawler.s3db and by mariadb into
-- the database biblecrawler. Hebrew and Greek are stored in betacode.
CREATE TABLE Abbrev (Abbrev VARCHAR(20) PRIMARY KEY, Bookname VARCHAR(40));
INSERT INTO Abbrev VALUES
('Gen','Genesis'),
('Exod','Exodus'),
('Lev','Leviticus'),
('Num','Numbers'),
('Deut','Deuteronomy'),
('Josh','Joshua'),
('Judg','Judges'),
('Ruth','Ruth'),
('1Sam','1 Samuel'),
('2Sam','2 Samuel'),
('1Kgs','1 Kings'),
('2Kgs','2 Kings'),
('1Chr','1 Chronicles'),
('2Chr','2 Chronicles'),
('Ezra','Ezra'),
('Neh','Nehemiah'),
('Esth','Esther'),
('Job','Job'),
('Ps','Psalms'),
('Prov','Proverbs'),
('Eccl','Ecclesiastes'),
('Song','Song of Songs'),
('Isa','Isaiah'),
('Jer','Jeremiah'),
('Lam','Lamentations'),
('Ezek','Ezekiel'),
('Dan','Daniel'),
('Hos','Hosea'),
('Joel','Joel'),
('Amos','Amos'),
('Obad','Obadiah'),
('Jonah','Jonah'),
('Mic','Micah'),
('Nah','Nahum'),
('Hab','Habakkuk'),
('Zeph','Zephaniah'),
('Hag','Haggai'),
('Zech','Zechariah'),
('Mal','Malachi'),
('Matt','Matthew'),
('Mark','Mark'),
('Luke','Luke'),
('John','John'),
('Acts','Acts'),
('Rom','Romans'),
('1Cor','1 Corinthians'),
('2Cor','2 Corinthians'),
('Gal','Galatians'),
('Eph','Ephesians'),
('Phil','Philippians'),
('Col','Colossians'),
('1Thess','1 Thessalonians'),
('2Thess','2 Thessalonians'),
('1Tim','1 Timothy'),
('2Tim','2 Timothy'),
('Titus','Titus'),
('Phlm','Philemon'),
('Heb','Hebrews'),
('Jas','James'),
('1Pet','1 Peter'),
('2Pet','2 Peter'),
('1John','1 John'),
('2John','2 John'),
('3John','3 John'),
('Jude','Jude'),
('Rev','Revelation');

CREATE TABLE versification (VerseID VARCHAR(20), VerseIDORG VARCHAR(20), VerseIDLXX VARCHAR(20), VerseIDVul VARCHAR(20),
  Versecode CHAR(9), VersecodeORG CHAR(9), VersecodeLXX CHAR(9), VersecodeVul CHAR(9));
INSERT INTO versification VALUES
('Gen 1:1','Gen 1:1','Gen 1:1','Gen 1:1','101001001','101001001','101001001','101001001'),
('Gen 1:2','Gen 1:2','Gen 1:2','Gen 1:2','101001002','101001002','101001002','101001002'),
('Gen 1:3','Gen 1:3','Gen 1:3','Gen 1:3','101001003','101001003','101001003','101001003'),
('Gen 1:4','Gen 1:4','Gen 1:4','Gen 1:4','101001004','101001004','101001004','101001004'),
('Gen 1:5','Gen 1:5','Gen 1:5','Gen 1:5','101001005','101001005','101001005','101001005'),
('Joel 2:28','Joel 3:1','Joel 3:1','Joel 2:28','129002028','129003001','129003001','129002028'),
('Joel 2:29','Joel 3:2','Joel 3:2','Joel 2:29','129002029','129003002','129003002','129002029'),
('John 1:1','John 1:1','John 1:1','John 1:1','143001001','143001001','143001001','143001001'),
('John 1:2','John 1:2','John 1:2','John 1:2','143001002','143001002','143001002','143001002'),
('John 1:3','John 1:3','John 1:3','John 1:3','143001003','143001003','143001003','143001003'),
('John 1:4','John 1:4','John 1:4','John 1:4','143001004','143001004','143001004','143001004'),
('John 1:5','John 1:5','John 1:5','John 1:5','143001005','143001005','143001005','143001005'),
('John 1:27','John 1:27','John 1:27','John 1:27','143001027','143001027','143001027','143001027');

CREATE TABLE kjv (VerseID VARCHAR(20), Versecode CHAR(9), Versetext VARCHAR(1000));
INSERT INTO kjv VALUES
('Gen 1:1','101001001','In the beginning God created the heaven and the earth.'),
('Gen 1:2','101001002','And the earth was without form, and void; and darkness was upon the face of the deep. And the Spirit of God moved upon the face of the waters.'),
('Gen 1:3','101001003','And God said, Let there be light: and there was light.'),
('Gen 1:4','101001004','And God saw the light, that it was good: and God divided the light from the darkness.'),
('Gen 1:5','101001005','And God called the light Day, and the darkness he called Night. And the evening and the morning were the first day.'),
('Joel 2:28','129002028','And it shall come to pass afterward, that I will pour out my spirit upon all flesh; and your sons and your daughters shall prophesy, your old men shall dream dreams, your young men shall see visions:'),
('Joel 2:29','129002029','And also upon the servants and upon the handmaids in those days will I pour out my spirit.'),
('John 1:1','143001001','In the beginning was the Word, and the Word was with God, and the Word was God.'),
('John 1:2','143001002','The same was in the beginning with God.'),
('John 1:3','143001003','All things were made by him; and without him was not any thing made that was made.'),
('John 1:4','143001004','In him was life; and the life was the light of men.'),
('John 1:5','143001005','And the light shineth in darkness; and the darkness comprehended it not.'),
('John 1:27','143001027','He it is, who coming after me is preferred before me, whose shoe’s latchet I am not worthy to unloose.');

CREATE TABLE asv (VerseID VARCHAR(20), Versecode CHAR(9), Versetext VARCHAR(1000));
INSERT INTO asv VALUES
('Gen 1:1','101001001','In the beginning God created the heavens and the earth.'),
('Gen 1:2','101001002','And the earth was waste and void; and darkness was upon the face of the deep: and the Spirit of God moved upon the face of the waters.'),
('Gen 1:3','101001003','And God said, Let there be light: and there was light.'),
('Gen 1:4','101001004','And God saw the light, that it was good: and God divided the light from the darkness.'),
('Gen 1:5','101001005','And God called the light Day, and the darkness he called Night. And there was evening and there was morning, one day.'),
('Joel 2:28','129002028','And it shall come to pass afterward, that I will pour out my Spirit upon all flesh; and your sons and your daughters shall prophesy, your old men shall dream dreams, your young men shall see visions:'),
('Joel 2:29','129002029','and also upon the servants and upon the handmaids in those days will I pour out my Spirit.'),
('John 1:1','143001001','In the beginning was the Word, and the Word was with God, and the Word was God.'),
('John 1:2','143001002','The same was in the beginning with God.'),
('John 1:3','143001003','All things were made through him; and without him was not anything made that hath been made.'),
('John 1:4','143001004','In him was life; and the life was the light of men.'),
('John 1:5','143001005','And the light shineth in the darkness; and the darkness apprehended it not.'),
('John 1:27','143001027','even he that cometh after me, the latchet of whose shoe I am not worthy to unloose.');

-- mtTOT: Hebrew text in the Hebrew (ORG) numbering, one row a word
CREATE TABLE mtTOT (RecordId INTEGER, VerseID VARCHAR(20), VersecodeORG CHAR(9), Book VARCHAR(10), chapter INTEGER, verse INTEGER,
  Word VARCHAR(4), WordNumber INTEGER, HebrewOrAramaic VARCHAR(1), Heb VARCHAR(60), HebLemma VARCHAR(40), HebMorphology VARCHAR(20),
  HebFamily VARCHAR(40), BdbID VARCHAR(20), Strongs VARCHAR(10), NoteId VARCHAR(20), KetivQere VARCHAR(1), Gloss VARCHAR(60));
INSERT INTO mtTOT VALUES
(1,'Gen 1:1','101001001','Gen',1,1,'1',1,'@','B.:R")$I73YT','R)$YT','ncfsa','R)$','r.ab.aa','H7225','Gen 1:1-1','','beginning'),
(2,'Gen 1:1','101001001','Gen',1,1,'2',2,'@','B.FRF)','BR)','vqp3ms','BR)','b.ac.aa','H1254','Gen 1:1-','','create'),
(3,'Gen 1:1','101001001','Gen',1,1,'3',3,'@','):ELOHIYM',')LHYM','ncmpa',')L','a.ba.ab','H430','Gen 1:1-','','God'),
(4,'Gen 1:1','101001001','Gen',1,1,'4',4,'@',')"T',')T','To',')T','a.ca.aa','H853','Gen 1:1-','','(object marker)'),
(5,'Gen 1:1','101001001','Gen',1,1,'5',5,'@','HA$.FMAYIM','$MYM','ncmpa','$MYM','s.aa.ab','H8064','Gen 1:1-','','heavens'),
(6,'Gen 1:1','101001001','Gen',1,1,'6',6,'@','W:)"T',')T','To',')T','a.ca.aa','H853','Gen 1:1-','','(object marker)'),
(7,'Gen 1:1','101001001','Gen',1,1,'7',7,'@','HF)FREC',')RC','ncbsa',')RC','a.da.aa','H776','Gen 1:1-','','earth'),
(8,'Gen 1:2','101001002','Gen',1,2,'1',1,'@','W:HF)FREC',')RC','ncbsa',')RC','a.da.aa','H776','Gen 1:2-','','earth'),
(9,'Gen 1:2','101001002','Gen',1,2,'2',2,'@','HFY:TFH','HYH','vqp3fs','HYH','h.ab.aa','H1961','Gen 1:2-','','be'),
(10,'Gen 1:2','101001002','Gen',1,2,'3',3,'@','TOHW.','THW','ncmsa','THW','t.aa.aa','H8414','Gen 1:2-','','formlessness'),
(11,'Gen 1:2','101001002','Gen',1,2,'4',4,'@','WFBOHW.','BHW','ncmsa','BHW','b.ab.aa','H922','Gen 1:2-','','emptiness'),
(12,'Gen 1:2','101001002','Gen',1,2,'5',5,'@','W:RW.XA','RWX','ncbsc','RWX','r.ba.aa','H7307','Gen 1:2-','','spirit'),
(13,'Gen 1:2','101001002','Gen',1,2,'6',6,'@','):ELOHIYM',')LHYM','ncmpa',')L','a.ba.ab','H430','Gen 1:2-','','God'),
(14,'Gen 1:3','101001003','Gen',1,3,'1',1,'@','WAY.O)MER',')MR','vqw3ms',')MR','a.ea.aa','H559','Gen 1:3-','','say'),
(15,'Gen 1:3','101001003','Gen',1,3,'2',2,'@','):ELOHIYM',')LHYM','ncmpa',')L','a.ba.ab','H430','Gen 1:3-','','God'),
(16,'Gen 1:3','101001003','Gen',1,3,'3',3,'@','Y:HIY','HYH','vqj3ms','HYH','h.ab.aa','H1961','Gen 1:3-','','be'),
(17,'Gen 1:3','101001003','Gen',1,3,'4',4,'@',')OWR',')WR','ncbsa',')WR','a.fa.aa','H216','Gen 1:3-','','light'),
(18,'Joel 3:1','129003001','Joel',3,1,'1',1,'@','W:HFYFH','HYH','vqq3ms','HYH','h.ab.aa','H1961','Joel 3:1-','','be'),
(19,'Joel 3:1','129003001','Joel',3,1,'2',2,'@',')E$:P.OWK','$PK','vqi1cs','$PK','s.ba.aa','H8210','Joel 3:1-','','pour out'),
(20,'Joel 3:1','129003001','Joel',3,1,'3',3,'@',')ET-',')T','To',')T','a.ca.aa','H853','Joel 3:1-','','(object marker)'),
(21,'Joel 3:1','129003001','Joel',3,1,'4',4,'@','RW.XIY','RWX','ncbsc','RWX','r.ba.aa','H7307','Joel 3:1-','','spirit'),
(22,'Joel 3:1','129003001','Joel',3,1,'5',5,'@','(L','(L','R','(L','a.ga.aa','H5921','Joel 3:1-','K','upon'),
(23,'Joel 3:1','129003001','Joel',3,1,'6',6,'@','(AL-','(L','R','(L','a.ga.aa','H5921','Joel 3:1-','Q','upon');

-- mtvar: variant readings of the MT (KetivQere 'V'), with mtTOT's columns
CREATE TABLE mtvar AS SELECT * FROM mtTOT WHERE 0 = 1;
INSERT INTO mtvar VALUES
(24,'Gen 1:3','101001003','Gen',1,3,'5',5,'@','WAY:HIY-','HYH','vqw3ms','HYH','h.ab.aa','H1961','Gen 1:3-','V','be');

CREATE TABLE mtTOTlexicon (HebLemma VARCHAR(40) PRIMARY KEY, HebrewOrAramaic VARCHAR(1), Gloss VARCHAR(60), BdbID VARCHAR(40), Strongs VARCHAR(10), Count INTEGER);
INSERT INTO mtTOTlexicon VALUES
('R)$YT','@','beginning','r.ab.aa','H7225',1),
('BR)','@','create','b.ac.aa','H1254',1),
(')LHYM','@','God','a.ba.ab','H430',3),
(')T','@','(object marker)','a.ca.aa','H853',3),
('$MYM','@','heavens','s.aa.ab','H8064',1),
(')RC','@','earth','a.da.aa','H776',2),
('HYH','@','be','h.ab.aa','H1961',3),
('THW','@','formlessness','t.aa.aa','H8414',1),
('BHW','@','emptiness','b.ab.aa','H922',1),
('RWX','@','spirit','r.ba.aa','H7307',2),
(')MR','@','say','a.ea.aa','H559',1),
(')WR','@','light','a.fa.aa','H216',1),
('$PK','@','pour out','s.ba.aa','H8210',1);

CREATE TABLE bdb (BdbID VARCHAR(20) PRIMARY KEY, HebLemma VARCHAR(40), Gloss VARCHAR(60), Entry VARCHAR(400));
INSERT INTO bdb VALUES
('r.ab.aa','R)$YT','beginning','<pos>noun</pos> <def>beginning</def> <w src="r.ab.aa">R)$YT</w>, as in <ref target="Gen.1.1">Gen 1:1</ref>'),
('b.ac.aa','BR)','create','<pos>verb</pos> <def>create</def> <w src="b.ac.aa">BR)</w>, as in <ref target="Gen.1.1">Gen 1:1</ref>'),
('a.ba.ab',')LHYM','God','<pos>noun</pos> <def>God</def> <w src="a.ba.ab">)LHYM</w>, as in <ref target="Gen.1.1">Gen 1:1</ref>'),
('a.ca.aa',')T','(object marker)','<pos>noun</pos> <def>(object marker)</def> <w src="a.ca.aa">)T</w>, as in <ref target="Gen.1.1">Gen 1:1</ref>'),
('s.aa.ab','$MYM','heavens','<pos>noun</pos> <def>heavens</def> <w src="s.aa.ab">$MYM</w>, as in <ref target="Gen.1.1">Gen 1:1</ref>'),
('a.da.aa',')RC','earth','<pos>noun</pos> <def>earth</def> <w src="a.da.aa">)RC</w>, as in <ref target="Gen.1.1">Gen 1:1</ref>'),
('h.ab.aa','HYH','be','<pos>verb</pos> <def>be</def> <w src="h.ab.aa">HYH</w>, as in <ref target="Gen.1.2">Gen 1:2</ref>'),
('t.aa.aa','THW','formlessness','<pos>noun</pos> <def>formlessness</def> <w src="t.aa.aa">THW</w>, as in <ref target="Gen.1.2">Gen 1:2</ref>'),
('b.ab.aa','BHW','emptiness','<pos>noun</pos> <def>emptiness</def> <w src="b.ab.aa">BHW</w>, as in <ref target="Gen.1.2">Gen 1:2</ref>'),
('r.ba.aa','RWX','spirit','<pos>noun</pos> <def>spirit</def> <w src="r.ba.aa">RWX</w>, as in <ref target="Gen.1.2">Gen 1:2</ref>'),
('a.ea.aa',')MR','say','<pos>verb</pos> <def>say</def> <w src="a.ea.aa">)MR</w>, as in <ref target="Gen.1.3">Gen 1:3</ref>'),
('a.fa.aa',')WR','light','<pos>noun</pos> <def>light</def> <w src="a.fa.aa">)WR</w>, as in <ref target="Gen.1.3">Gen 1:3</ref>'),
('s.ba.aa','$PK','pour out','<pos>verb</pos> <def>pour out</def> <w src="s.ba.aa">$PK</w>, as in <ref target="Joel.3.1">Joel 3:1</ref>');

CREATE TABLE strongs (Estrong VARCHAR(10) PRIMARY KEY, Lemma VARCHAR(40), Definition VARCHAR(100));
INSERT INTO strongs VALUES
('H7225','R)$YT','beginning'),
('H1254','BR)','create'),
('H430',')LHYM','God'),
('H853',')T','(object marker)'),
('H8064','$MYM','heavens'),
('H776',')RC','earth'),
('H1961','HYH','be'),
('H8414','THW','formlessness'),
('H922','BHW','emptiness'),
('H7307','RWX','spirit'),
('H559',')MR','say'),
('H216',')WR','light'),
('H8210','$PK','pour out');

-- gntTAG: Greek New Testament, one row a word
CREATE TABLE gntmorphTAG (RecordId INTEGER, VerseID VARCHAR(20), Versecode CHAR(9), Book VARCHAR(10), chapter INTEGER, verse INTEGER,
  Word VARCHAR(60), GrkLemma VARCHAR(40), GrkMorphology VARCHAR(20), GrkFamily VARCHAR(40), LouwNida VARCHAR(60), Gloss VARCHAR(60));
INSERT INTO gntmorphTAG VALUES
(1,'John 1:1','143001001','John',1,1,'E)N','E)N','P','E)N','83C-83.13','in'),
(2,'John 1:1','143001001','John',1,1,'A)RXH=|','A)RXH/','N-DSF','A)RX','67B-67.65','beginning'),
(3,'John 1:1','143001001','John',1,1,'H)=N','EI)MI/','V-IAI-3S','EI)MI','13A-13.1','be'),
(4,'John 1:1','143001001','John',1,1,'O(','O(','T-NSM','O(','','the'),
(5,'John 1:1','143001001','John',1,1,'LO/GOS','LO/GOS','N-NSM','LEG','33A-33.98|33A-33.99','word'),
(6,'John 1:1','143001001','John',1,1,'KAI\','KAI/','CONJ','KAI','89H-89.92','and'),
(7,'John 1:1','143001001','John',1,1,'O(','O(','T-NSM','O(','','the'),
(8,'John 1:1','143001001','John',1,1,'LO/GOS','LO/GOS','N-NSM','LEG','33A-33.98|33A-33.99','word'),
(9,'John 1:1','143001001','John',1,1,'H)=N','EI)MI/','V-IAI-3S','EI)MI','13A-13.1','be'),
(10,'John 1:1','143001001','John',1,1,'PRO\S','PRO/S','P','PRO','89H-89.112','with'),
(11,'John 1:1','143001001','John',1,1,'TO\N','O(','T-ASM','O(','','the'),
(12,'John 1:1','143001001','John',1,1,'QEO/N','QEO/S','N-ASM','QEO','12A-12.1','God'),
(13,'John 1:2','143001002','John',1,2,'OU(=TOS','OU(=TOS','D-NSM','OU(TOS','','this'),
(14,'John 1:2','143001002','John',1,2,'H)=N','EI)MI/','V-IAI-3S','EI)MI','13A-13.1','be'),
(15,'John 1:2','143001002','John',1,2,'E)N','E)N','P','E)N','83C-83.13','in'),
(16,'John 1:2','143001002','John',1,2,'A)RXH=|','A)RXH/','N-DSF','A)RX','67B-67.65','beginning'),
(17,'John 1:2','143001002','John',1,2,'PRO\S','PRO/S','P','PRO','89H-89.112','with'),
(18,'John 1:2','143001002','John',1,2,'TO\N','O(','T-ASM','O(','','the'),
(19,'John 1:2','143001002','John',1,2,'QEO/N','QEO/S','N-ASM','QEO','12A-12.1','God'),
(20,'John 1:3','143001003','John',1,3,'PA/NTA','PA=S','A-NPN','PAS','','all'),
(21,'John 1:3','143001003','John',1,3,'E)GE/NETO»','GI/NOMAI','V-2ADI-3S','GINOMAI','13A-13.80','become');

-- LXX: Septuagint in the LXX numbering, one row a word
CREATE TABLE lxx (RecordId INTEGER, VerseID VARCHAR(20), VerseIDPlus VARCHAR(20), VersecodeLXX CHAR(9), Book VARCHAR(10), chapter INTEGER, verse INTEGER,
  Sequence INTEGER, Word VARCHAR(60), GrkLemma VARCHAR(40), GrkMorphology VARCHAR(20), GrkFamily VARCHAR(40), Gloss VARCHAR(60));
INSERT INTO lxx VALUES
(1,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,1,'E)N','E)N','P','E)N','in'),
(2,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,2,'A)RXH=|','A)RXH/','N-DSF','A)RX','beginning'),
(3,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,3,'E)POI/HSEN','POIE/W','V-AAI-3S','POIEW','make'),
(4,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,4,'O(','O(','T-NSM','O(','the'),
(5,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,5,'QEO\S','QEO/S','N-NSM','QEO','God'),
(6,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,6,'TO\N','O(','T-ASM','O(','the'),
(7,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,7,'OU)RANO\N','OU)RANO/S','N-ASM','OU)RAN','heaven'),
(8,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,8,'KAI\','KAI/','CONJ','KAI','and'),
(9,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,9,'TH\N','O(','T-ASF','O(','the'),
(10,'Gen 1:1','Gen 1:1','101001001','Gen',1,1,10,'GH=N','GH=','N-ASF','GH','earth'),
(11,'Gen 1:3','Gen 1:3','101001003','Gen',1,3,1,'KAI\','KAI/','CONJ','KAI','and'),
(12,'Gen 1:3','Gen 1:3','101001003','Gen',1,3,2,'EI)=PEN','LE/GW','V-AAI-3S','LEG','say'),
(13,'Gen 1:3','Gen 1:3','101001003','Gen',1,3,3,'O(','O(','T-NSM','O(','the'),
(14,'Gen 1:3','Gen 1:3','101001003','Gen',1,3,4,'QEO/S','QEO/S','N-NSM','QEO','God'),
(15,'Joel 3:1','Joel 3:1','129003001','Joel',3,1,1,'E)KXEW=','E)KXE/W','V-FAI-1S','XEW','pour out'),
(16,'Joel 3:1','Joel 3:1','129003001','Joel',3,1,2,'A)PO\','A)PO/','P','A)PO','from'),
(17,'Joel 3:1','Joel 3:1','129003001','Joel',3,1,3,'TOU=','O(','T-GSN','O(','the'),
(18,'Joel 3:1','Joel 3:1','129003001','Joel',3,1,4,'PNEU/MATO/S','PNEU=MA','N-GSN','PNEU','spirit');

CREATE TABLE grklexicon (GrkLemma VARCHAR(40) PRIMARY KEY, Definition VARCHAR(100), GNTCount INTEGER, LXXCount INTEGER);
INSERT INTO grklexicon VALUES
('E)N','in',2,1),
('A)RXH/','beginning',2,1),
('EI)MI/','be',3,0),
('O(','the',4,5),
('LO/GOS','word',2,0),
('KAI/','and',1,2),
('PRO/S','with',2,0),
('QEO/S','God',2,2),
('OU(=TOS','this',1,0),
('PA=S','all',1,0),
('GI/NOMAI','become',1,0),
('POIE/W','make',0,1),
('OU)RANO/S','heaven',0,1),
('GH=','earth',0,1),
('LE/GW','say',0,1),
('E)KXE/W','pour out',0,1),
('A)PO/','from',0,1),
('PNEU=MA','spirit',0,1);

CREATE TABLE LNChap (ChapNum VARCHAR(4) PRIMARY KEY, ChapTitle VARCHAR(80));
INSERT INTO LNChap VALUES
('12','Supernatural Beings and Powers'),
('13','Be, Become, Exist, Happen'),
('33','Communication'),
('67','Time'),
('83','Spatial Positions'),
('89','Relations');

CREATE TABLE LNSection (LNChap VARCHAR(4), LNSection VARCHAR(6) PRIMARY KEY, Desc2 VARCHAR(80));
INSERT INTO LNSection VALUES
('12','12A','Supernatural Beings'),
('13','13A','State'),
('33','33A','Speak, Talk'),
('67','67B','Beginning'),
('83','83C','In, Among, Within'),
('89','89H','Association');

CREATE TABLE PBnote (VerseId VARCHAR(20), NoteId INTEGER, Note VARCHAR(400));
INSERT INTO PBnote VALUES
('Gen 1:1',1,'The first word of the Bible, often read as &quot;in the beginning of&quot; a construct.');

-- mtTOTparallel: MT phrases and their LXX renderings (the PARS code, [MT] = DefaultMT)
CREATE TABLE mtTOTparallel (VerseID VARCHAR(20), SequenceNumber INTEGER, HebLemma VARCHAR(40), GrkLemma VARCHAR(40), MTVerseID VARCHAR(20),
  MTPhrase VARCHAR(100), LXXVerseID VARCHAR(20), LXXPhrase VARCHAR(100), MTStartSequence INTEGER, MTEndSequence INTEGER,
  LXXStartSequence INTEGER, LXXEndSequence INTEGER, MTPhraseFull VARCHAR(200), LXXPhraseFull VARCHAR(200), DisplacedLink VARCHAR(20));
INSERT INTO mtTOTparallel VALUES
('Gen 1:1',1,'R)$YT','A)RXH/','Gen 1:1','B.:R")$IYT','Gen 1:1','E)N A)RXH=|',1,1,1,1,'B.:R")$IYT','E)N A)RXH=|',''),
('Gen 1:1',2,'BR)','POIE/W','Gen 1:1','B.FRF)','Gen 1:1','E)POI/HSEN',2,2,2,2,'B.FRF)','E)POI/HSEN',''),
('Gen 1:1',3,')LHYM','QEO/S','Gen 1:1','):ELOHIYM','Gen 1:1','O( QEO\S',3,3,3,3,'):ELOHIYM','O( QEO\S',''),
('Gen 1:1',4,'$MYM','OU)RANO/S','Gen 1:1','HA$.FMAYIM','Gen 1:1','TO\N OU)RANO\N',4,4,4,4,'HA$.FMAYIM','TO\N OU)RANO\N',''),
('Gen 1:1',5,')RC','GH=','Gen 1:1','HF)FREC','Gen 1:1','TH\N GH=N',5,5,5,5,'HF)FREC','TH\N GH=N',''),
('Gen 1:3',6,')MR','LE/GW','Gen 1:3','WAY.O)MER','Gen 1:3','KAI\ EI)=PEN',6,6,6,6,'WAY.O)MER','KAI\ EI)=PEN',''),
('Gen 1:3',7,')LHYM','QEO/S','Gen 1:3','):ELOHIYM','Gen 1:3','O( QEO/S',7,7,7,7,'):ELOHIYM','O( QEO/S',''),
('Joel 3:1',8,'$PK','E)KXE/W','Joel 3:1',')E$:P.OWK','Joel 3:1','E)KXEW=',8,8,8,8,')E$:P.OWK','E)KXEW=',''),
('Joel 3:1',9,'RWX','PNEU=MA','Joel 3:1','RW.XIY','Joel 3:1','A)PO\ TOU= PNEU/MATO/S',9,9,9,9,'RW.XIY','A)PO\ TOU= PNEU/MATO/S','');
