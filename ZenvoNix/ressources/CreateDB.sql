-- ZenvoNix database: creates what is missing and keeps the data there is.
-- Columns are in the order in which the program reads them by index.
CREATE TABLE IF NOT EXISTS IDENTIFICATION (finess varchar(9), raison_sociale varchar(100), plateau varchar(3), partiel varchar(3), exercice varchar(4), dgf varchar(3));
INSERT INTO IDENTIFICATION SELECT '000000000', 'Etablissement', 'non', 'non', '2007', 'non' WHERE NOT EXISTS (SELECT 1 FROM IDENTIFICATION);

CREATE TABLE IF NOT EXISTS SAC (code varchar(20) PRIMARY KEY, libelle_saisi varchar(100), type_hospit integer, nb_lits integer, nb_places integer, nb_journees integer, nb_entrees integer, etp_medical numeric(10,2), etp_soignant numeric(10,2), etp_autre numeric(10,2));
CREATE TABLE IF NOT EXISTS SAMT (code varchar(20) PRIMARY KEY, libelle_saisi varchar(100), unite_1 integer, unite_2 integer, unite_3 integer, unite_4 integer, unite_5 integer, unite_6 integer, unite_7 integer, unite_8 integer, unite_9 integer, unite_10 integer, etp_medical numeric(10,2), etp_soignant numeric(10,2), etp_autre numeric(10,2));
CREATE TABLE IF NOT EXISTS SAMXT (code varchar(20) PRIMARY KEY, libelle_saisi varchar(100), unite_1 integer, unite_2 integer, nb_lits integer, nb_journees integer, nb_entrees integer, etp_medical numeric(10,2), etp_soignant numeric(10,2), etp_autre numeric(10,2));

CREATE TABLE IF NOT EXISTS CONSEXTERNES (code varchar(20), libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS LOGISTIQUE (code varchar(20), libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS MIG (code varchar(20), libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS ACTIVITESCLINIQUES (code varchar(20), libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS BUDGETS_ANNEXES (code varchar(20), libelle_long varchar(200), libelle_court varchar(50));

CREATE TABLE IF NOT EXISTS LISTE_SAC (code varchar(20) PRIMARY KEY, libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS LISTE_SAMT (code varchar(20) PRIMARY KEY, libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS LISTE_SAMXT (code varchar(20) PRIMARY KEY, libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS LISTE_CONSEXTERNES (code varchar(20) PRIMARY KEY, libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS LISTE_LOGISTIQUE (code varchar(20) PRIMARY KEY, libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS LISTE_MIG (code varchar(20) PRIMARY KEY, libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS LISTE_ACTIVITESCLINIQUES (code varchar(20) PRIMARY KEY, libelle_long varchar(200), libelle_court varchar(50));
CREATE TABLE IF NOT EXISTS LISTE_BUDGETS_ANNEXES (code varchar(20) PRIMARY KEY, libelle_long varchar(200), libelle_court varchar(50));

INSERT INTO LISTE_SAC VALUES
 ('931111', 'Médecine générale', 'Médecine'),
 ('931211', 'Chirurgie générale', 'Chirurgie'),
 ('931311', 'Gynécologie-obstétrique', 'Obstétrique'),
 ('923120', 'Réanimation médicale', 'Réanimation')
 ON CONFLICT DO NOTHING;
INSERT INTO LISTE_SAMT VALUES
 ('92244', 'Laboratoires', 'Laboratoires'),
 ('9224224', 'Imagerie', 'Imagerie'),
 ('9225', 'Blocs opératoires', 'Blocs')
 ON CONFLICT DO NOTHING;
INSERT INTO LISTE_SAMXT VALUES
 ('93311', 'Urgences', 'Urgences'),
 ('93312', 'SMUR', 'SMUR')
 ON CONFLICT DO NOTHING;
INSERT INTO LISTE_CONSEXTERNES VALUES
 ('9321', 'Consultations et soins externes de médecine', 'CSE médecine'),
 ('9322', 'Consultations et soins externes de chirurgie', 'CSE chirurgie'),
 ('9323', 'Consultations et soins externes d''obstétrique', 'CSE obstétrique')
 ON CONFLICT DO NOTHING;
INSERT INTO LISTE_LOGISTIQUE VALUES
 ('9341', 'Pharmacie', 'Pharmacie'),
 ('9342', 'Stérilisation', 'Stérilisation'),
 ('9343', 'Génie biomédical', 'Biomédical')
 ON CONFLICT DO NOTHING;
INSERT INTO LISTE_MIG VALUES
 ('M01', 'Centres de dépistage anonyme et gratuit', 'CDAG'),
 ('M02', 'Equipes mobiles de soins palliatifs', 'EMSP'),
 ('M03', 'Dotation nationale de développement des réseaux', 'DNDR')
 ON CONFLICT DO NOTHING;
INSERT INTO LISTE_ACTIVITESCLINIQUES VALUES
 ('9351', 'Soins de suite et de réadaptation', 'SSR'),
 ('9352', 'Psychiatrie', 'Psychiatrie'),
 ('9353', 'Soins de longue durée', 'SLD')
 ON CONFLICT DO NOTHING;
INSERT INTO LISTE_BUDGETS_ANNEXES VALUES
 ('9361', 'Etablissement d''hébergement pour personnes âgées', 'EHPAD'),
 ('9362', 'Institut de formation en soins infirmiers', 'IFSI')
 ON CONFLICT DO NOTHING;
